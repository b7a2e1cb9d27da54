/*
 * Builds the scene in code with the engine stub: each script is added to its own GameObject, and
 * AddComponent runs Awake and OnEnable at once, before Fill has set any field, while Start waits
 * for the first Player.Step, when every field is set. Fill gives the public component fields of a
 * script fresh objects, and the quit manager's communication module gets four parameters tied to
 * the detailed view's texts.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scene, built in code as its scene file would hold it: one GameObject a script, every field
/// the scripts read set.
/// </summary>
public class Scene
{
    public GameManager Game;
    public UIManager UI;
    public SaveAndExport Export;
    public NotificationManager Notifications;
    public QuitManager Quit;
    public ApplyFullscreen Fullscreen;
    public RefreshLayout Layout;

    public static Scene Build()
    {
        Scene scene = new Scene();
        scene.Export = new GameObject("SaveAndExport").AddComponent<SaveAndExport>();
        scene.Export.AnteriorPosteriorRenderTexture = new RenderTexture(1024, 1024, 24);
        scene.Export.MedioLateralRenderTexture = new RenderTexture(1024, 1024, 24);
        scene.Export.DetailedRenderTexture = new RenderTexture(1024, 1024, 24);
        scene.Game = new GameObject("GameManager").AddComponent<GameManager>();
        scene.UI = Fill(new GameObject("UIManager").AddComponent<UIManager>());
        // Yellow at an even share: half for a side, an eighth for a sensor.
        scene.UI.WeightToColorGradient = GreenYellowRed(0.5f);
        scene.UI.DetailedWeightToColorGradient = GreenYellowRed(0.125f);
        scene.Notifications = Fill(new GameObject("NotificationManager").AddComponent<NotificationManager>());
        scene.Quit = Fill(new GameObject("QuitManager").AddComponent<QuitManager>());
        // CommunicationModule is not a Component, so Fill leaves it unset; it must be assigned
        // before the AddParameterToHandler calls use it.
        scene.Quit.CommunicationManagerOutput.Module = new CommunicationModule();
        // These texts exist only because Fill ran on the UI manager above, so the UI must be built
        // first.
        scene.Quit.AddParameterToHandler(scene.Quit.CommunicationManagerOutput.Module, "Avant", "Front", scene.UI.DetailedFrontText);
        scene.Quit.AddParameterToHandler(scene.Quit.CommunicationManagerOutput.Module, "Arrière", "Rear", scene.UI.DetailedRearText);
        scene.Quit.AddParameterToHandler(scene.Quit.CommunicationManagerOutput.Module, "Gauche", "Left", scene.UI.DetailedLeftText);
        scene.Quit.AddParameterToHandler(scene.Quit.CommunicationManagerOutput.Module, "Droite", "Right", scene.UI.DetailedRightText);
        scene.Fullscreen = new GameObject("ApplyFullscreen").AddComponent<ApplyFullscreen>();
        GameObject panel = new GameObject("DetailedPanel");
        // The RectTransform is added before RefreshLayout, whose Awake and OnEnable run inside
        // AddComponent.
        panel.AddComponent<RectTransform>();
        scene.Layout = panel.AddComponent<RefreshLayout>();
        return scene;
    }

    /// <summary>
    /// Gives each public component field of the script an object of its own, named after the field;
    /// panels get a height.
    /// </summary>
    private static T Fill<T>(T script) where T : MonoBehaviour
    {
        // Only public instance fields of a Component type are filled; gradients and other fields
        // stay as set.
        foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            if (typeof(Component).IsAssignableFrom(field.FieldType))
            {
                Component component = new GameObject(field.Name).AddComponent(field.FieldType);
                if (component is RectTransform panel)
                {
                    panel.sizeDelta = new Vector2(600f, 120f);
                }
                field.SetValue(script, component);
            }
        }
        return script;
    }

    private static Gradient GreenYellowRed(float yellowAt)
    {
        // Green at 0, yellow at yellowAt and red at twice it: with 0.125, a share of 0.0625 gives
        // (0.5, 1, 0), halfway from green to yellow, and anything from 0.25 up is red.
        Gradient gradient = new Gradient();
        gradient.colorKeys = new[]
        {
            new GradientColorKey(new Color(0f, 1f, 0f), 0f),
            new GradientColorKey(new Color(1f, 1f, 0f), yellowAt),
            new GradientColorKey(new Color(1f, 0f, 0f), 2f * yellowAt)
        };
        return gradient;
    }
}
