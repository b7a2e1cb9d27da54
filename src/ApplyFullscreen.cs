/*
 * Keeps the first instance's object alive across scene loads. On start it takes the player's
 * active window, sets a windowed resolution at the current screen size, moves the window to the
 * top-left corner at that size, and then asks for show command 3 asynchronously.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Runtime.InteropServices;

public class ApplyFullscreen : MonoBehaviour
{
    [DllImport("user32.dll")]
    public static extern int SendMessage(int hWnd, uint Msg, long wParam, long lParam);
    [DllImport("user32.dll")]
    private static extern int GetActiveWindow();
    [DllImport("user32.dll")]
    private static extern int MoveWindow(int hwnd, int x, int y, int nWidth, int nHeight, int bRepaint);
    [DllImport("user32.dll", EntryPoint = "SetWindowLongA")]
    private static extern int SetWindowLong(int hwnd, int nIndex, int dwNewLong);
    [DllImport("user32.dll")]
    private static extern bool ShowWindowAsync(int hWnd, int nCmdShow);

    public static ApplyFullscreen _instance;

    //Display settings
    public const int WM_SIZE = 0x0005;
    public const int SIZE_MAXIMIZED = 2;

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
            DontDestroyOnLoad(this);
        }
        else
        {
            // Destroy(this) removes only this duplicate component; its GameObject stays.
            Destroy(this);
        }
    }

    // Use this for initialization
    void Start()
    {
        int hwnd = GetActiveWindow();

        int width = Screen.width;
        int height = Screen.height;
        // Switches to windowed mode at the size read just before, so the MoveWindow call that
        // follows fills that area from 0,0.
        Screen.SetResolution(width, height, false);

        MoveWindow(hwnd, 0, 0, width, height, 1);

        ShowWindowAsync(hwnd, 3);
    }
}
