/*
 * Runs the scene as a console program: a background thread queues typed lines, and the main loop
 * applies every queued line as a click or key press, advances Player.Step by the real time
 * elapsed, and prints a text picture of the screen only when it differs from the last one printed.
 * Scene.Build runs first, since building the scene adds the scripts to the Player loop. The loop
 * ends once Player.HasQuit is set, which happens in the first Step after Application.Quit is
 * called.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: plays the scene in real time until the program quits. Typed lines are the clicks
/// (view N, unit N, save, measure, folder, quit, escape); the end of the input closes the window.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scene scene = Scene.Build();
        ConcurrentQueue<string> lines = new ConcurrentQueue<string>();
        // Console.ReadLine blocks, so reading runs on its own thread and the frame loop keeps
        // stepping timers and coroutines while no one types.
        Thread reader = new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                lines.Enqueue(line);
            }
            // Null marks the end of the input; Command turns it into Application.Quit.
            lines.Enqueue(null);
        });
        // A background thread still waiting in ReadLine does not keep the process alive after the
        // loop ends.
        reader.IsBackground = true;
        reader.Start();

        Stopwatch clock = Stopwatch.StartNew();
        double last = 0;
        string shown = null;
        while (!Player.HasQuit)
        {
            // Every line queued so far is applied before the frame, so the effects of a click are
            // already in place when this frame's Update runs.
            while (lines.TryDequeue(out string line))
            {
                Command(scene, line);
            }
            double now = clock.Elapsed.TotalSeconds;
            // The first frame gets the time since the clock started; e.g. 0.05 s since the last
            // frame runs FixedUpdate twice (0.02 s each, with 0.01 s carried over) and Update
            // once.
            Player.Step((float)(now - last));
            last = now;
            string screen = Screen(scene);
            // Comparing the text keeps the console quiet while nothing on screen changes.
            if (screen != shown)
            {
                Console.WriteLine(screen);
                shown = screen;
            }
            Thread.Sleep(15);
        }
    }

    private static void Command(Scene scene, string line)
    {
        // A null line (end of input) selects null, and a blank line selects the empty string,
        // which falls to default and is reported as unknown.
        string[] words = (line ?? "").Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (line == null ? null : words.Length == 0 ? "" : words[0])
        {
            case null:
                UnityEngine.Application.Quit();
                break;
            case "view":
                // A missing or non-numeric number throws inside the lambda, so Click logs the
                // error and the loop goes on.
                Player.Click(() => scene.UI.SetDisplay(int.Parse(words[1])));
                break;
            case "unit":
                Player.Click(() => scene.UI.SetUnit(int.Parse(words[1])));
                break;
            case "save":
                Player.Click(scene.Game.StopAndSaveCurrentValues);
                break;
            case "measure":
                Player.Click(scene.Game.StartGettingValuesFromPlatforms);
                break;
            case "folder":
                // A hidden button cannot be clicked, so the command is refused while the button's
                // object is inactive.
                if (scene.UI.OpenFolderButton.gameObject.activeSelf)
                {
                    Player.Click(scene.UI.OpenSaveFolder);
                }
                else
                {
                    Console.WriteLine("The open-folder button is hidden.");
                }
                break;
            case "quit":
                Player.Click(scene.Quit.Quit);
                break;
            case "escape":
                // GetKeyDown sees the key only during the next Step, which clears it after Update.
                Player.PressKey(KeyCode.Escape);
                break;
            default:
                Console.WriteLine("Unknown command: " + line);
                break;
        }
    }

    /// <summary>
    /// What the screen shows: the view in the main image with its texts and zone colours, the
    /// notification panels in view and the open-folder button.
    /// </summary>
    private static string Screen(Scene scene)
    {
        UIManager ui = scene.UI;
        List<string> screen = new List<string>();
        // The view is recognised by which of the three render textures the main image shows; any
        // other texture adds no view line.
        Texture view = ui.DisplayRenderImage.texture;
        if (view == scene.Export.AnteriorPosteriorRenderTexture)
        {
            screen.Add("[Anterior-posterior] front " + Zone(ui.AnteriorPosteriorFrontText, ui.AnteriorPosteriorFrontImage)
                + ", rear " + Zone(ui.AnteriorPosteriorRearText, ui.AnteriorPosteriorRearImage));
        }
        else if (view == scene.Export.MedioLateralRenderTexture)
        {
            screen.Add("[Medio-lateral] left " + Zone(ui.MedioLateralLeftText, ui.MedioLateralLeftImage)
                + ", right " + Zone(ui.MedioLateralRightText, ui.MedioLateralRightImage));
        }
        else if (view == scene.Export.DetailedRenderTexture)
        {
            screen.Add("[Detailed] left plate: front-left " + Zone(ui.DetailedLeft_FrontLeftText, ui.DetailedLeft_FrontLeftCorner)
                + ", front-right " + Zone(ui.DetailedLeft_FrontRightText, ui.DetailedLeft_FrontRightCorner)
                + ", rear-left " + Zone(ui.DetailedLeft_RearLeftText, ui.DetailedLeft_RearLeftCorner)
                + ", rear-right " + Zone(ui.DetailedLeft_RearRightText, ui.DetailedLeft_RearRightCorner));
            screen.Add("           right plate: front-left " + Zone(ui.DetailedRight_FrontLeftText, ui.DetailedRight_FrontLeftCorner)
                + ", front-right " + Zone(ui.DetailedRight_FrontRightText, ui.DetailedRight_FrontRightCorner)
                + ", rear-left " + Zone(ui.DetailedRight_RearLeftText, ui.DetailedRight_RearLeftCorner)
                + ", rear-right " + Zone(ui.DetailedRight_RearRightText, ui.DetailedRight_RearRightCorner));
            screen.Add("           front " + ui.DetailedFrontText.text + ", rear " + ui.DetailedRearText.text
                + ", left " + ui.DetailedLeftText.text + ", right " + ui.DetailedRightText.text);
        }
        foreach (RectTransform panel in new[] { scene.Notifications.NotificationSuccessNoGPPanel, scene.Notifications.NotificationSuccessGPPanel, scene.Notifications.NotificationErrorPanel })
        {
            // A panel counts as in view while its anchored y is below its own height; with the
            // 120-high panels that Scene.Fill makes, y 0 is in view and y 120 is not.
            if (panel.anchoredPosition.y < panel.sizeDelta.y)
            {
                screen.Add("           panel in view: " + panel.gameObject.name);
            }
        }
        screen.Add("           open-folder button " + (ui.OpenFolderButton.gameObject.activeSelf ? "shown" : "hidden"));
        return string.Join(Environment.NewLine, screen);
    }

    private static string Zone(Text text, Image image)
    {
        Color c = image.color;
        // Each channel is scaled to 0–255 and truncated, so pure yellow prints #FFFF00 and a
        // channel of 0.5 (127.5) prints 7F.
        return text.text + " " + string.Format("#{0:X2}{1:X2}{2:X2}", (int)(c.r * 255), (int)(c.g * 255), (int)(c.b * 255));
    }
}
