// Stand-in for the communication package through which the host program that launched this one in
// gp.lock mode reads its results: the members QuitManager calls. RefreshOutputFile writes
// gp_output.txt beside gp.lock, one line per parameter: French name;English name;shown text.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class DictionaryStringString : Dictionary<string, string>
{
}

public enum ParameterStatusType
{
    NORMAL_GRAY
}

public enum ParameterUIComponentType
{
    TEXT
}

public abstract class AParameter
{
    public enum Type
    {
        RESULTPARAMETER
    }
}

public class CommunicationParameter : AParameter
{
    public string Id = Guid.NewGuid().ToString("N");
    public DictionaryStringString Name = new DictionaryStringString();
    // The second entry is the text component that shows the value.
    public List<UnityEngine.Object> Components;

    public CommunicationParameter(DictionaryStringString defaultValues, ParameterStatusType statusType, ParameterUIComponentType uiComponentType,
        string samDataPathFr, string samDataPathDefault, string samDataPathEn, string calculatedDataPath, List<UnityEngine.Object> components,
        object parent, bool isResult, AParameter.Type type, string prefix, string suffix, bool editable, int maxValue)
    {
        Components = components;
    }
}

public class CommunicationModule
{
    public Dictionary<string, CommunicationParameter> Parameters = new Dictionary<string, CommunicationParameter>();
}

public class CommunicationManagerHandler : MonoBehaviour
{
    public CommunicationModule Module;

    public void RefreshOutputFile()
    {
        List<string> lines = new List<string>();
        foreach (CommunicationParameter parameter in Module.Parameters.Values)
        {
            lines.Add(parameter.Name["French"] + ";" + parameter.Name["English"] + ";" + ((Text)parameter.Components[1]).text);
        }
        File.WriteAllLines(Application.dataPath + "/../gp_output.txt", lines);
        Debug.Log("Output file refreshed: " + lines.Count + " parameters");
    }
}
