/*
 * Drives the built scene through the player's actions and checks what each job shows or writes.
 * Each test starts the scene with a readings string through SceneTest.Start, changes the plates
 * with Stand, moves time on with Run in 0.02 s steps, and clicks through Player. It then reads the
 * UI texts, render textures, notification panel positions, saved pictures, log and output file.
 * Both reading strings below total 80 kg, so the percents in the asserts are readings over 80,
 * rounded half to even.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.Versioning;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test for each thing the program does, through the scene as the start builds it.
/// </summary>
public class JobTests : SceneTest
{
    /// <summary>
    /// The left plate carries 60 of 80 kg and its front-left sensor alone 30, so 30/80 = 37.5 %
    /// shows as 38 %, and the two front pairs, 30 + 10 + 5 + 5 = 50 kg, make 62.5 %, shown as 62 %.
    /// </summary>
    private const string Leaning = "30 10 10 10 5 5 5 5";
    /// <summary>
    /// Each sensor carries 10 of 80 kg, so each shows 12.5 %, rounded to 12 %, and each half of the
    /// platform shows 50 %.
    /// </summary>
    private const string Even = "10 10 10 10 10 10 10 10";

    /// <summary>
    /// Collects, by reflection, the text of each public Text field of UIManager whose name starts
    /// with Detailed, read from the scene's UI, so a test can check all detailed labels without
    /// naming them.
    /// </summary>
    private string[] DetailedTexts()
    {
        return typeof(UIManager).GetFields().Where(field => field.FieldType == typeof(Text) && field.Name.StartsWith("Detailed"))
            .Select(field => ((Text)field.GetValue(Scene.UI)).text).ToArray();
    }

    [Fact]
    public void LiveDisplayShowsSharesAndFollowsTheReadings()
    {
        Start(Leaning);
        // 30 of 80 kg is 37.5 %, rounded to 38; the right plate's rear-right 5 kg is 6.25 %, shown
        // as 6.
        Assert.Equal("38 %", Scene.UI.DetailedLeft_FrontLeftText.text);
        Assert.Equal("6 %", Scene.UI.DetailedRight_RearRightText.text);
        // Front is 40 + 10 = 50 kg (62.5 %, shown 62), rear 30 kg (37.5 %, shown 38), the left
        // plate 60 kg (75 %) and the right 20 kg (25 %).
        Assert.Equal(new[] { "62 %", "38 %", "75 %", "25 %" }, new[] { Scene.UI.DetailedFrontText.text, Scene.UI.DetailedRearText.text, Scene.UI.DetailedLeftText.text, Scene.UI.DetailedRightText.text });
        // The detailed gradient is red from a quarter of the total on.
        Assert.Equal(new Color(1f, 0f, 0f), Scene.UI.DetailedLeft_FrontLeftCorner.color);
        // At 6 % the rear-right corner sits low on the gradient, so its green outweighs its red.
        Assert.True(Scene.UI.DetailedRight_RearRightCorner.color.g > Scene.UI.DetailedRight_RearRightCorner.color.r);

        Stand(Even);
        // One 0.02 s step is enough for the new readings file, whose write time Stand moves
        // forward, to reach the labels: 10/80 = 12.5 % shows as 12.
        Run(0.02f);
        Assert.Equal("12 %", Scene.UI.DetailedLeft_FrontLeftText.text);
        Assert.Equal("50 %", Scene.UI.DetailedFrontText.text);

        // Under 2 kg in all, every sensor is zeroed.
        Stand("0.5 0.5 0 0 0.4 0 0 0");
        // These readings add up to 1.4 kg, under the threshold, so the stored reading and each
        // detailed label drop to zero.
        Run(0.02f);
        Assert.Equal(0f, GameManager.Data.weight_Left_FrontLeft);
        Assert.All(DetailedTexts(), text => Assert.Equal("0 %", text));
    }

    [Fact]
    public void ViewShowsItsRenderTextureAndFallsToDetailed()
    {
        Start(Even);
        Assert.Same(Scene.Export.DetailedRenderTexture, Scene.UI.DisplayRenderImage.texture);
        Player.Click(() => Scene.UI.SetDisplay(0));
        Assert.Same(Scene.Export.AnteriorPosteriorRenderTexture, Scene.UI.DisplayRenderImage.texture);
        Player.Click(() => Scene.UI.SetDisplay(1));
        Assert.Same(Scene.Export.MedioLateralRenderTexture, Scene.UI.DisplayRenderImage.texture);
        // Index 5 matches neither view and falls back to the detailed texture the scene starts
        // with.
        Player.Click(() => Scene.UI.SetDisplay(5));
        Assert.Same(Scene.Export.DetailedRenderTexture, Scene.UI.DisplayRenderImage.texture);
    }

    [Fact]
    public void UnitShowsKgForOneAndPercentOtherwise()
    {
        Start(Leaning);
        Player.Click(() => Scene.UI.SetUnit(1));
        Run(0.02f);
        // Unit 1 is kilograms: the raw 30 kg reading, and the front sum 40 + 10 = 50 kg.
        Assert.Equal("30 kg", Scene.UI.DetailedLeft_FrontLeftText.text);
        Assert.Equal("50 kg", Scene.UI.AnteriorPosteriorFrontText.text);
        // Any other unit value, here 7, shows percent again.
        Player.Click(() => Scene.UI.SetUnit(7));
        Run(0.02f);
        Assert.Equal("38 %", Scene.UI.DetailedLeft_FrontLeftText.text);

        // Empty plates: kg shows the zero, percent shows 0 % rather than dividing by zero.
        Stand("");
        Run(0.02f);
        Assert.Equal("0 %", Scene.UI.MedioLateralLeftText.text);
        Player.Click(() => Scene.UI.SetUnit(1));
        Run(0.02f);
        Assert.Equal("0 kg", Scene.UI.MedioLateralLeftText.text);
    }

    [Fact]
    public void SaveFreezesValuesWritesThreePicturesAndSlidesThePanel()
    {
        Start(Leaning);
        RectTransform panel = Scene.Notifications.NotificationSuccessNoGPPanel;
        // Saving freezes the labels: the Even readings written afterwards do not replace the 38 %
        // taken from Leaning.
        Player.Click(Scene.Game.StopAndSaveCurrentValues);
        Stand(Even);
        Run(0.4f);
        Assert.Equal("38 %", Scene.UI.DetailedLeft_FrontLeftText.text);
        // At 0.4 s the success panel still sits at its own height, out of view; by 0.8 s it has
        // slid down to 0, and after 4 s in all it is back up.
        Assert.Equal(panel.sizeDelta.y, panel.anchoredPosition.y);
        Run(0.4f);
        Assert.Equal(0f, panel.anchoredPosition.y);
        Run(3.2f);
        Assert.Equal(panel.sizeDelta.y, panel.anchoredPosition.y);

        // Names are sorted, so pictures[0] is the anterior-posterior image.
        string[] pictures = Directory.GetFiles(Path.Combine(Folder, "Documents/Solvira/Images Répartition appuis")).Select(Path.GetFileName).OrderBy(name => name).ToArray();
        Assert.Equal(new[] { "AnteriorPosterior.png", "Detailed.png", "MedioLateral.png" }.Select(name => SaveAndExport.ImagePrefixe + name), pictures);
        byte[] png = File.ReadAllBytes(Path.Combine(Folder, "Documents/Solvira/Images Répartition appuis", pictures[0]));
        // The first four bytes are the start of the PNG signature.
        Assert.Equal(new byte[] { 137, 80, 78, 71 }, png.Take(4));
        // Width and height from the header: 1024 x 1024.
        Assert.Equal(new byte[] { 0, 0, 4, 0, 0, 0, 4, 0 }, png.Skip(16).Take(8));
    }

    [Fact]
    public void SaveShowsTheErrorPanelWhenTheFolderCannotBeMade()
    {
        Start(Leaning);
        // A plain file takes the path where the Solvira folder would go, so the folder cannot be
        // created and the save fails.
        File.WriteAllText(Path.Combine(Folder, "Documents/Solvira"), "");
        Player.Click(Scene.Game.StopAndSaveCurrentValues);
        Run(0.8f);
        Assert.Equal(0f, Scene.Notifications.NotificationErrorPanel.anchoredPosition.y);
        Assert.Contains("Error: Could not save PNG image", Log.ToString());
        // A failed save leaves the saved flag unset.
        Assert.False(GameManager.HasBeenSavedOnce);
    }

    [Fact]
    public void MeasureFollowsTheReadingsAgainAndReappliesTheView()
    {
        Start(Leaning);
        Player.Click(() => Scene.UI.SetDisplay(0));
        Player.Click(Scene.Game.StopAndSaveCurrentValues);
        Stand(Even);
        // The texture is cleared so that the next assert proves restarting the measure reapplies
        // the chosen view, index 0.
        Scene.UI.DisplayRenderImage.texture = null;
        Player.Click(Scene.Game.StartGettingValuesFromPlatforms);
        Run(0.04f);
        // After two steps the labels follow the Even readings again: the front is 40 of 80 kg.
        Assert.Equal("50 %", Scene.UI.AnteriorPosteriorFrontText.text);
        Assert.Same(Scene.Export.AnteriorPosteriorRenderTexture, Scene.UI.DisplayRenderImage.texture);
    }

    [Fact]
    [UnsupportedOSPlatform("windows")]
    public void OpenFolderListsTheSavedPictures()
    {
        Start(Leaning);
        Assert.True(Scene.UI.OpenFolderButton.gameObject.activeSelf);
        Player.Click(Scene.Game.StopAndSaveCurrentValues);
        // The explorer stand-in, found in the working folder, writes its listing to a file here.
        string explorer = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../stubs/explorer.exe"));
        // The script passes its arguments to the listing tool and writes to listing.tmp before
        // renaming it, so listing.txt appears only once it is complete.
        File.WriteAllText("explorer.exe", "#!/bin/sh\n'" + explorer + "' \"$@\" > listing.tmp; mv listing.tmp listing.txt\n");
        File.SetUnixFileMode("explorer.exe", UnixFileMode.UserRead | UnixFileMode.UserExecute);
        Player.Click(Scene.UI.OpenSaveFolder);
        // The listing is polled for up to 100 × 100 ms = 10 s.
        for (int wait = 0; wait < 100 && !File.Exists("listing.txt"); wait++)
        {
            Thread.Sleep(100);
        }
        string listing = File.ReadAllText("listing.txt");
        Assert.Contains("Explorer: " + Folder + "/Documents/Solvira/Images Répartition appuis", listing);
        Assert.Contains(SaveAndExport.ImagePrefixe + "Detailed.png", listing);
    }

    [Fact]
    public void QuitByButtonOrEscapeEndsTheProgramWithoutOutputOutsideGpLock()
    {
        Start(Leaning);
        Player.Click(Scene.Game.StopAndSaveCurrentValues);
        Player.Click(Scene.Quit.Quit);
        Run(0.02f);
        Assert.True(Player.HasQuit);
        Assert.Contains("OnApplicationQuit() called", Log.ToString());
        // Without gp.lock, nothing is written to gp_output.txt at exit.
        Assert.False(File.Exists("gp_output.txt"));

        // The player and scene are rebuilt so that the second quit, by Escape, starts from a new
        // state.
        Player.Reset();
        Scene = Scene.Build();
        Run(0.02f);
        Player.PressKey(KeyCode.Escape);
        Run(0.02f);
        Assert.True(Player.HasQuit);
    }

    [Fact]
    public void GpLockModeHidesTheFolderButtonSavesToGpFolderAndWritesOutputAtExit()
    {
        Start(Leaning, gpLock: true);
        Assert.False(Scene.UI.OpenFolderButton.gameObject.activeSelf);
        Player.Click(Scene.Game.StopAndSaveCurrentValues);
        Run(0.8f);
        Assert.Equal(0f, Scene.Notifications.NotificationSuccessGPPanel.anchoredPosition.y);
        // Pictures go under the GPData Images folder, and nothing is made under Documents.
        Assert.Equal(3, Directory.GetFiles(Path.Combine(Folder, "AppData/LocalLow/Solvira/GPData/Images"), SaveAndExport.ImagePrefixe + "*.png").Length);
        Assert.False(Directory.Exists(Path.Combine(Folder, "Documents/Solvira")));

        Player.Click(Scene.Quit.Quit);
        Run(0.02f);
        // At exit each of the four parameters becomes a French;English;value line holding the
        // frozen Leaning shares.
        Assert.Equal(new[] { "Avant;Front;62 %", "Arrière;Rear;38 %", "Gauche;Left;75 %", "Droite;Right;25 %" }, File.ReadAllLines("gp_output.txt"));
    }

    [Fact]
    public void GpLockExitWritesNothingWithoutASaveAndLogsAFailure()
    {
        Start(Leaning, gpLock: true);
        Player.Click(Scene.Quit.Quit);
        Run(0.02f);
        Assert.True(Player.HasQuit);
        // Without a save, quitting in gp.lock mode writes no output file.
        Assert.False(File.Exists("gp_output.txt"));

        Player.Reset();
        Scene = Scene.Build();
        Run(0.02f);
        Player.Click(Scene.Game.StopAndSaveCurrentValues);
        // Removing the output module makes the export throw; the exception is logged and the
        // program still quits.
        Scene.Quit.CommunicationManagerOutput.Module = null;
        Player.Click(Scene.Quit.Quit);
        Run(0.02f);
        Assert.True(Player.HasQuit);
        Assert.Contains("Error: System.NullReferenceException", Log.ToString());
    }

    [Fact]
    public void AddParameterToHandlerRegistersTheResultUnderItsId()
    {
        Start(Leaning);
        CommunicationModule module = new CommunicationModule();
        Scene.Quit.AddParameterToHandler(module, "Avant", "Front", Scene.UI.DetailedFrontText);
        // The new module holds just the one parameter, stored under its own Id.
        CommunicationParameter parameter = module.Parameters.Values.Single();
        Assert.Same(parameter, module.Parameters[parameter.Id]);
        Assert.Equal("Avant", parameter.Name["French"]);
        Assert.Equal("Front", parameter.Name["English"]);
        Assert.Same(Scene.UI.DetailedFrontText, parameter.Components[1]);
        // The scene's own output module keeps its four parameters, the same four that become lines
        // at exit.
        Assert.Equal(4, Scene.Quit.CommunicationManagerOutput.Module.Parameters.Count);
    }

    [Fact]
    public void ImageExporterGivesLastPictureNamesAndRoundedShares()
    {
        Start("");
        GP_ImageExporter exporter = new GameObject("GP_ImageExporter").AddComponent<GP_ImageExporter>();
        // Before any save, with empty readings, the front total is 0.
        Assert.Equal(0, exporter.GetTotalFront());

        Stand(Leaning);
        Run(0.02f);
        // After the save the exporter gives the prefixed names of the last pictures, and the
        // detailed one exists on disk.
        Player.Click(Scene.Game.StopAndSaveCurrentValues);
        Assert.Equal(SaveAndExport.ImagePrefixe + "MedioLateral.png", exporter.GetMedioLateralImageString());
        Assert.True(File.Exists(Path.Combine(Folder, "Documents/Solvira/Images Répartition appuis", (string)exporter.GetDetailedImageString())));
        // 62.5 and 37.5 round half to even.
        Assert.Equal(62, exporter.GetTotalFront());
        // Left front-left 30/80 = 37.5 % gives 38, the right plate 20/80 = 25 %, and right
        // rear-right 5/80 = 6.25 % gives 6.
        Assert.Equal(38, exporter.GetLeftFrontLeft());
        Assert.Equal(25, exporter.GetTotalRight());
        Assert.Equal(6, exporter.GetRightRearRight());
    }

    [Fact]
    public void ApplyFullscreenSizesTheWindowAndKeepsOneCopy()
    {
        Start(Leaning);
        // Start logs a windowed 1920 x 1080 size.
        Assert.Contains("Screen: 1920 x 1080, windowed", Log.ToString());
        Assert.False(UnityEngine.Screen.fullScreen);
        ApplyFullscreen second = new GameObject("Second").AddComponent<ApplyFullscreen>();
        // A second copy destroys itself, and Unity's overloaded == reports a destroyed object as
        // null; the static instance stays the scene's first one.
        Assert.True(second == null);
        Assert.Same(Scene.Fullscreen, ApplyFullscreen._instance);
    }

    [Fact]
    public void RefreshLayoutRebuildsOnEachEnable()
    {
        Scene = Scene.Build();
        // Building the scene enables the layout once, which logs one rebuild.
        Assert.Contains("Layout rebuilt: DetailedPanel", Log.ToString());
        Scene.Layout.gameObject.SetActive(false);
        Scene.Layout.gameObject.SetActive(true);
        // Splitting on the message counts its occurrences: one from the build plus one from
        // re-enabling makes 2.
        Assert.Equal(2, Log.ToString().Split("Layout rebuilt: DetailedPanel").Length - 1);
    }
}
