using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Escape or Quit closes the app; on exit the output file is refreshed only in gp.lock mode after a
/// save.
/// </summary>
public class QuitManager : MonoBehaviour
{
    public CommunicationManagerHandler CommunicationManagerOutput;

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
            Application.Quit();
    }

    public void Quit()
    {
        Application.Quit();
    }

    //Called when the application stops
    public void OnApplicationQuit()
    {
        Debug.Log("OnApplicationQuit() called");
        // Both conditions are needed: no refresh unless results exist and the gp.lock mode is
        // active.
        if (GameManager.HasBeenSavedOnce && System.IO.File.Exists((Application.dataPath + "/../gp.lock")))
        {
            try
            {
                CommunicationManagerOutput.RefreshOutputFile();
            }
            catch (System.Exception e)
            {
                Debug.LogError(e);
            }
        }
    }

    /// <summary>
    /// Registers a text result shown as a percentage, with French and English names, in the
    /// module's parameters by Id.
    /// </summary>
    public void AddParameterToHandler(CommunicationModule communicationModule, string nameFR, string nameEN, Text textComponment)
    {
        //Retrieving the default list to have a better code style
        var defValues = new DictionaryStringString();
        var statusType = ParameterStatusType.NORMAL_GRAY;
        var guiType = ParameterUIComponentType.TEXT;
        string samDataPathFr = "none";
        string samDataPathEn = "";
        string calculatedDataPathFr = "";
        // Entry order matters to CommunicationParameter: the first slot is left null and the text
        // component goes second.
        List<Object> componentList = new List<Object> { null, textComponment};

        //Create a result parameter
        var visualResultParameter = new CommunicationParameter(defValues, statusType, guiType, samDataPathFr, null, samDataPathEn, calculatedDataPathFr, componentList, null, true, AParameter.Type.RESULTPARAMETER, "", " %", false, 100);

        //Setting the name in english and french
        visualResultParameter.Name["French"] = nameFR;
        visualResultParameter.Name["English"] = nameEN;

        //Adding it to the ones that will be read by Sam
        communicationModule.Parameters[visualResultParameter.Id] = visualResultParameter;
    }
}
