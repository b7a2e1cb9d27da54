/*
 * Drives the on-screen results: every frame it rewrites sixteen labels and twelve image colors
 * from GameManager.Data, formatted in the unit held in GameManager.currentUnit. SetDisplay chooses
 * which of the three SaveAndExport render textures fills the main RawImage and remembers the
 * choice, so ResetDisplay can reapply it. The integer overloads of SetDisplay and SetUnit cast
 * their argument to the enums. OpenSaveFolder opens in Explorer the documents folder that
 * ExportToPNG writes to outside gp.lock mode.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.IO;
using System.Diagnostics;
using System.Media;

public class UIManager : MonoBehaviour
{
    [Header("Settings")]
    public Gradient WeightToColorGradient;
    /// <summary>
    /// Colors the eight detailed corner images, sampled the same way.
    /// </summary>
    public Gradient DetailedWeightToColorGradient;

    [Header("Button")]
    public Button QuitButton;
    public Button OpenFolderButton;

    [Header("Rendering")]
    public RawImage DisplayRenderImage;

    /// <summary>
    /// The order gives AnteriorPosterior 0, MedioLateral 1 and Detailed 2, the values
    /// SetDisplay(int) expects.
    /// </summary>
    public enum DataDisplay
    {
        AnteriorPosterior,
        MedioLateral,
        Detailed
    }

    [Header("Canvas")]
    public Canvas AnteriorPosteriorCanvas;
    public Canvas MedioLateralCanvas;
    public Canvas DetailedCanvas;

    [Header("Anterior-Posterior (Text)")]
    public Text AnteriorPosteriorFrontText;
    public Text AnteriorPosteriorRearText;

    [Header("Anterior-Posterior (Image)")]
    public Image AnteriorPosteriorFrontImage;
    public Image AnteriorPosteriorRearImage;

    [Header("Medio-lateral (Text)")]
    public Text MedioLateralLeftText;
    public Text MedioLateralRightText;

    [Header("Medio-lateral (Image)")]
    public Image MedioLateralLeftImage;
    public Image MedioLateralRightImage;

    [Header("Detailed (Text)")]
    public Text DetailedLeft_FrontLeftText;
    public Text DetailedLeft_FrontRightText;
    public Text DetailedLeft_RearLeftText;
    public Text DetailedLeft_RearRightText;

    public Text DetailedRight_FrontLeftText;
    public Text DetailedRight_FrontRightText;
    public Text DetailedRight_RearLeftText;
    public Text DetailedRight_RearRightText;

    public Text DetailedFrontText;
    public Text DetailedRearText;
    public Text DetailedLeftText;
    public Text DetailedRightText;


    [Header("Detailed (Image)")]
    public Image DetailedLeft_FrontLeftImage;
    public Image DetailedLeft_FrontRightImage;
    public Image DetailedLeft_RearLeftImage;
    public Image DetailedLeft_RearRightImage;

    public Image DetailedRight_FrontLeftImage;
    public Image DetailedRight_FrontRightImage;
    public Image DetailedRight_RearLeftImage;
    public Image DetailedRight_RearRightImage;

    public Image DetailedLeft_FrontLeftCorner;
    public Image DetailedLeft_FrontRightCorner;
    public Image DetailedLeft_RearLeftCorner;
    public Image DetailedLeft_RearRightCorner;

    public Image DetailedRight_FrontLeftCorner;
    public Image DetailedRight_FrontRightCorner;
    public Image DetailedRight_RearLeftCorner;
    public Image DetailedRight_RearRightCorner;

    public static UIManager instance;
    /// <summary>
    /// Static, so the chosen view is kept for ResetDisplay.
    /// </summary>
    public static DataDisplay CurrentDisplay;
    /// <summary>
    /// No decimals: 12.4 kg shows as "12 kg".
    /// </summary>
    private const string valueFormat = "F0";
    /// <summary>
    /// Multiplier on each share before it becomes a gradient position; at 1 the share is used as
    /// is.
    /// </summary>
    private float coef = 1;
    /// <summary>
    /// Offset added to each detailed corner's position after scaling; with no initializer it starts
    /// at 0.
    /// </summary>
    private float detailedViewAdditionner;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(this);
        }
    }

    /// <summary>
    /// Runs after every scene object's Awake, so SaveAndExport.instance is set when the first view
    /// is applied. The open-folder button is hidden in gp.lock mode, where images go to the
    /// LocalLow folder instead.
    /// </summary>
    private void Start()
    {
        //First display behaviour
        SetDisplay(DataDisplay.Detailed);

        //Open folder button
        OpenFolderButton.gameObject.SetActive(File.Exists((Application.dataPath + "/../gp.lock")) ? false : true);
    }

    private void Update()
    {
        // Data only changes in GameManager's FixedUpdate, so frames between physics steps redraw
        // the same values.
        UpdateUI();
        UpdateUIImages();
    }

    private void UpdateUI()
    {
        AnteriorPosteriorFrontText.text = DisplayWithCorrectUnit(GameManager.Data.GetFrontWeight());
        AnteriorPosteriorRearText.text = DisplayWithCorrectUnit(GameManager.Data.GetRearWeight());
        MedioLateralLeftText.text = DisplayWithCorrectUnit(GameManager.Data.GetLeftWeight());
        MedioLateralRightText.text = DisplayWithCorrectUnit(GameManager.Data.GetRightWeight());

        DetailedLeft_FrontLeftText.text = DisplayWithCorrectUnit(GameManager.Data.weight_Left_FrontLeft);
        DetailedLeft_FrontRightText.text = DisplayWithCorrectUnit(GameManager.Data.weight_Left_FrontRight);
        DetailedLeft_RearLeftText.text = DisplayWithCorrectUnit(GameManager.Data.weight_Left_RearLeft);
        DetailedLeft_RearRightText.text = DisplayWithCorrectUnit(GameManager.Data.weight_Left_RearRight);

        DetailedRight_FrontLeftText.text = DisplayWithCorrectUnit(GameManager.Data.weight_Right_FrontLeft);
        DetailedRight_FrontRightText.text = DisplayWithCorrectUnit(GameManager.Data.weight_Right_FrontRight);
        DetailedRight_RearLeftText.text = DisplayWithCorrectUnit(GameManager.Data.weight_Right_RearLeft);
        DetailedRight_RearRightText.text = DisplayWithCorrectUnit(GameManager.Data.weight_Right_RearRight);

        // The detailed view repeats the four sums already shown in the anterior-posterior and
        // medio-lateral views.
        DetailedFrontText.text = DisplayWithCorrectUnit(GameManager.Data.GetFrontWeight());
        DetailedRearText.text = DisplayWithCorrectUnit(GameManager.Data.GetRearWeight());
        DetailedLeftText.text = DisplayWithCorrectUnit(GameManager.Data.GetLeftWeight());
        DetailedRightText.text = DisplayWithCorrectUnit(GameManager.Data.GetRightWeight());
    }

    public void UpdateUIImages()
    {
        // Colour input is share of total times coef; the gradient is sampled at 0 to 1. A zero
        // total gives NaN here, which ToColor and ToColorDetailed sample as a share of 0.
        DetailedLeft_FrontLeftCorner.color = ToColorDetailed(coef * GameManager.Data.weight_Left_FrontLeft / GameManager.Data.GetTotalWeight() + detailedViewAdditionner);
        // Each corner is a share of all eight readings, so with an even load every corner sits at
        // 0.125 of the detailed gradient, not 0.5.
        DetailedLeft_FrontRightCorner.color = ToColorDetailed(coef * GameManager.Data.weight_Left_FrontRight / GameManager.Data.GetTotalWeight() + detailedViewAdditionner);
        DetailedLeft_RearLeftCorner.color = ToColorDetailed(coef * GameManager.Data.weight_Left_RearLeft / GameManager.Data.GetTotalWeight() + detailedViewAdditionner);
        DetailedLeft_RearRightCorner.color = ToColorDetailed(coef * GameManager.Data.weight_Left_RearRight / GameManager.Data.GetTotalWeight() + detailedViewAdditionner);

        // The right side uses the same divisor, the total of both sides, so both sides share one
        // scale.
        DetailedRight_FrontLeftCorner.color = ToColorDetailed(coef * GameManager.Data.weight_Right_FrontLeft / GameManager.Data.GetTotalWeight() + detailedViewAdditionner);
        DetailedRight_FrontRightCorner.color = ToColorDetailed(coef * GameManager.Data.weight_Right_FrontRight / GameManager.Data.GetTotalWeight() + detailedViewAdditionner);
        DetailedRight_RearLeftCorner.color = ToColorDetailed(coef * GameManager.Data.weight_Right_RearLeft / GameManager.Data.GetTotalWeight() + detailedViewAdditionner);
        DetailedRight_RearRightCorner.color = ToColorDetailed(coef * GameManager.Data.weight_Right_RearRight / GameManager.Data.GetTotalWeight() + detailedViewAdditionner);

        // Example: front 30 of a total of 80 gives 0.375, so the gradient is sampled at 0.375 for
        // the front and 0.625 for the rear.
        AnteriorPosteriorFrontImage.color = ToColor(coef * GameManager.Data.GetFrontWeight() / GameManager.Data.GetTotalWeight());
        AnteriorPosteriorRearImage.color = ToColor(coef * GameManager.Data.GetRearWeight() / GameManager.Data.GetTotalWeight());

        MedioLateralLeftImage.color = ToColor(coef * GameManager.Data.GetLeftWeight() / GameManager.Data.GetTotalWeight());
        MedioLateralRightImage.color = ToColor(coef * GameManager.Data.GetRightWeight() / GameManager.Data.GetTotalWeight());
    }

    private string DisplayWithCorrectUnit(float value)
    {
        // Kilograms print the reading as stored, with no conversion.
        if (GameManager.currentUnit == GameManager.Unit.kg)
        {
            return value.ToString(valueFormat) + " kg";
        }
        else if(GameManager.Data.GetTotalWeight()!=0)
        {
            // Example: a value of 20 with a total of 80 prints "25 %".
            return (value / GameManager.Data.GetTotalWeight() * 100).ToString(valueFormat) + " %";
        }
        // A zero total, as after readings below the threshold are zeroed, shows "0 %" instead of
        // dividing by zero.
        return "0 %";
    }

    private Color ToColor(float weight)
    {
        // Clamp01 pins shares that coef scales past 1 to the gradient's end color.
        return WeightToColorGradient.Evaluate(Mathf.Clamp01(float.IsNaN(weight) ? 0f : weight));
    }

    private Color ToColorDetailed(float weight)
    {
        return DetailedWeightToColorGradient.Evaluate(Mathf.Clamp01(float.IsNaN(weight) ? 0f : weight));
    }

    public void SetDisplay(DataDisplay newDisplay)
    {
        CurrentDisplay = newDisplay;
        switch (newDisplay)
        {
            case DataDisplay.AnteriorPosterior:
                DisplayRenderImage.texture = SaveAndExport.instance.AnteriorPosteriorRenderTexture;
                break;
            case DataDisplay.MedioLateral:
                DisplayRenderImage.texture = SaveAndExport.instance.MedioLateralRenderTexture;
                break;
            case DataDisplay.Detailed:
                DisplayRenderImage.texture = SaveAndExport.instance.DetailedRenderTexture;
                break;
            // An integer outside the enum, say 5 from SetDisplay(int), shows the detailed texture
            // while CurrentDisplay keeps 5.
            default:
                DisplayRenderImage.texture = SaveAndExport.instance.DetailedRenderTexture;
                break;
        }
    }

    public void SetDisplay(int id)
    {
        // Unchecked cast for UI events that pass an integer.
        SetDisplay((DataDisplay)id);
    }

    public void ResetDisplay()
    {
        // Reapplies the stored view's texture; GameManager calls it when polling restarts.
        SetDisplay(CurrentDisplay);
    }

    public void SetUnit(GameManager.Unit newUnit)
    {
        GameManager.currentUnit = newUnit;
    }

    public void SetUnit(int newUnit)
    {
        // 0 is percentage and 1 is kg; any other number is stored as is and displays as a
        // percentage, since only kg is tested.
        SetUnit((GameManager.Unit)newUnit);
    }

    public void OpenSaveFolder()
    {
        UnityEngine.Debug.Log(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments));

        // Same folder as the non-gp.lock branch of ExportToPNG, written with backslashes; Explorer
        // gets it as its argument.
        var filePath = (Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "\\Solvira\\Images Répartition appuis");
        Process.Start("explorer.exe", filePath);
    }
}
