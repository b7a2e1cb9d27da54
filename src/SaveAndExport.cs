/*
 * Writes the three view render textures as timestamped PNG files, then raises a notification.
 * ExportToPNG picks the folder by whether gp.lock exists next to the data folder and creates it if
 * needed. It passes each texture through WriteToPNG, which copies it to a Texture2D, encodes it
 * and writes the bytes. The static name parts and ImagePrefixe are shared with GP_ImageExporter,
 * which rebuilds the same file names. UIManager shows the same render textures on screen.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Ookii.Dialogs;
using UnityEngine;
using UnityEngine.UI;

public class SaveAndExport : MonoBehaviour
{
    [HideInInspector]
    public static string AnteriorPosteriorName = "AnteriorPosterior";
    [HideInInspector]
    public static string MedioLateralName = "MedioLateral";
    [HideInInspector]
    public static string DetailedName = "Detailed";
    [HideInInspector]
    public static string ImagePrefixe { get; private set; }
    public static string ImageSuffixe { get; private set; } = ".png";

    public RenderTexture DetailedRenderTexture;
    public RenderTexture AnteriorPosteriorRenderTexture;
    public RenderTexture MedioLateralRenderTexture;

    public static SaveAndExport instance;

    public void Awake()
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

    /// <summary>
    /// Exports at once; the yield to end of frame happens only after the files are written.
    /// </summary>
    public IEnumerator SaveThenExport()
    {
        ExportToPNG();
        yield return new WaitForEndOfFrame();
    }

    private Texture2D RenderTextureToTexture2D(RenderTexture renderTexture)
    {
        RenderTexture.active = renderTexture;
        // The copy is always 1024 by 1024 RGB24 without mipmaps. ReadPixels copies a rectangle the
        // size of the render texture from the active target into its lower-left corner.
        Texture2D texture2D = new Texture2D(1024, 1024, TextureFormat.RGB24, false);
        texture2D.ReadPixels(new Rect(0, 0, renderTexture.width, renderTexture.height), 0, 0);
        texture2D.Apply();
        return texture2D;
    }

    // Writes the render texture to path as a PNG, then destroys the texture it was copied into.
    private void WriteToPNG(RenderTexture renderTexture, string path)
    {
        Texture2D texture2D = RenderTextureToTexture2D(renderTexture);
        File.WriteAllBytes(path, texture2D.EncodeToPNG());
        Destroy(texture2D);
    }

    public void ExportToPNG()
    {
        // The timestamp goes down to the second, so two exports within one second share a prefix
        // and File.WriteAllBytes replaces the earlier files.
        ImagePrefixe = System.DateTime.Now.ToString("yyyy-MM-dd-HH-mm-ss") + "-";
        if (File.Exists((Application.dataPath + "/../gp.lock")))
        {
            // In gp.lock mode the images go to a per-user LocalLow folder, below the user's profile
            // folder.
            var QualisysResultFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile) + "/AppData/LocalLow/Solvira/GPData/Images/";
            try
            {
                if (!Directory.Exists(QualisysResultFolderPath))
                {
                    Directory.CreateDirectory(QualisysResultFolderPath);
                }
            }
            catch (IOException exception)
            {
                Debug.LogError(exception.Message);
            }

            WriteToPNG(AnteriorPosteriorRenderTexture, (QualisysResultFolderPath + "/" + ImagePrefixe + AnteriorPosteriorName + ImageSuffixe));
            WriteToPNG(MedioLateralRenderTexture, (QualisysResultFolderPath + "/" + ImagePrefixe + MedioLateralName + ImageSuffixe));
            WriteToPNG(DetailedRenderTexture, (QualisysResultFolderPath + "/" + ImagePrefixe + DetailedName + ImageSuffixe));
        }
        else
        {
            var documentFolder = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
            documentFolder += "/Solvira/Images Répartition appuis";
            // An IOException from the folder check is logged and shows the error notification, yet
            // the three writes below are still attempted.
            try
            {
                if (!System.IO.Directory.Exists(documentFolder))
                {
                    System.IO.Directory.CreateDirectory(documentFolder);
                }

            }
            catch (System.IO.IOException exception)
            {
                Debug.LogError("Could not save PNG image to the path " + documentFolder);
                Debug.LogError(exception.Message);
                NotificationManager.instance.DisplayErrorNotification();
            }

            WriteToPNG(AnteriorPosteriorRenderTexture, (documentFolder + "/" + ImagePrefixe + AnteriorPosteriorName + ImageSuffixe));
            WriteToPNG(MedioLateralRenderTexture, (documentFolder + "/" + ImagePrefixe + MedioLateralName + ImageSuffixe));
            WriteToPNG(DetailedRenderTexture, (documentFolder + "/" + ImagePrefixe + DetailedName + ImageSuffixe));
        }
        // Reached only if no write threw; the success panel chosen then depends on gp.lock again.
        NotificationManager.instance.DisplaySuccessNotification();
    }
}
