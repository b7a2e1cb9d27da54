/*
 * Holds the shared PlatformData that the rest of the program reads. While the polling flag is set,
 * every FixedUpdate copies the eight corner readings from the StaticVR controller into it. Start
 * turns polling on, so readings flow from the first physics step. StopAndSaveCurrentValues turns
 * polling off and has SaveAndExport write the images. StartGettingValuesFromPlatforms turns it
 * back on and reapplies the current view through UIManager.
 */
using Ookii.Dialogs;
using UnityEngine;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Static and created once, so every script shares the same readings; UIManager and
    /// GP_ImageExporter read it directly.
    /// </summary>
    public static PlatformData Data = new PlatformData();
    public enum Unit
    {
        percentage,
        kg
    }
    public static Unit currentUnit = Unit.percentage;
    /// <summary>
    /// Set after the first save and checked by QuitManager when the application quits.
    /// </summary>
    public static bool HasBeenSavedOnce
    {
        get;
        private set;
    } = false;

    public bool GetValuesFromPlatforms = false;
    public static GameManager instance;

    private void Awake()
    {
        if (instance == null || instance == this)
        {
            instance = this;
        }
        else
        {
            Destroy(this);
        }
    }

    private void Start()
    {
        // Get balance data
        GetValuesFromPlatforms = true;
    }

    private void FixedUpdate()
    {
        if (GetValuesFromPlatforms)
        {
            GetDataFromStaticVR();
        }
    }

    public void StartGettingValuesFromPlatforms()
    {
        GetValuesFromPlatforms = true;
        UIManager.instance.ResetDisplay();
    }

    public void StopAndSaveCurrentValues()
    {
        // Polling stops before the export, so Data and every view built from it keep the last
        // reading during and after the save.
        GetValuesFromPlatforms = false;
        SaveAndExport.instance.ExportToPNG();
        HasBeenSavedOnce = true;
    }

    public void GetDataFromStaticVR()
    {
        // Below a total of 2 all eight readings are zeroed rather than kept, so the total becomes
        // 0 and the percentage views fall back to 0.
        if (SolviraDevelopment.PlatformPackage.StaticVR.StaticVR_Controller.Input.GetTotalWeight(true) < 2f)
        {
            //If the total weight is too low, discard the results.
            Data.weight_Left_FrontLeft = 0f;
            Data.weight_Left_FrontRight = 0f;
            Data.weight_Left_RearLeft = 0f;
            Data.weight_Left_RearRight = 0f;

            Data.weight_Right_FrontLeft = 0f;
            Data.weight_Right_FrontRight = 0f;
            Data.weight_Right_RearLeft = 0f;
            Data.weight_Right_RearRight = 0f;
            return;
        }
        Data.weight_Left_FrontLeft = SolviraDevelopment.PlatformPackage.StaticVR.StaticVR_Controller.Input.GetLeftFrontLeftWeight(true);
        Data.weight_Left_FrontRight = SolviraDevelopment.PlatformPackage.StaticVR.StaticVR_Controller.Input.GetLeftFrontRightWeight(true);
        Data.weight_Left_RearLeft = SolviraDevelopment.PlatformPackage.StaticVR.StaticVR_Controller.Input.GetLeftRearLeftWeight(true);
        Data.weight_Left_RearRight = SolviraDevelopment.PlatformPackage.StaticVR.StaticVR_Controller.Input.GetLeftRearRightWeight(true);

        Data.weight_Right_FrontLeft = SolviraDevelopment.PlatformPackage.StaticVR.StaticVR_Controller.Input.GetRightFrontLeftWeight(true);
        Data.weight_Right_FrontRight = SolviraDevelopment.PlatformPackage.StaticVR.StaticVR_Controller.Input.GetRightFrontRightWeight(true);
        Data.weight_Right_RearLeft = SolviraDevelopment.PlatformPackage.StaticVR.StaticVR_Controller.Input.GetRightRearLeftWeight(true);
        Data.weight_Right_RearRight = SolviraDevelopment.PlatformPackage.StaticVR.StaticVR_Controller.Input.GetRightRearRightWeight(true);
    }
}
