// Stand-in for the Ookii.Dialogs package: GameManager.cs and SaveAndExport.cs name the namespace and
// call nothing of it.
namespace Ookii.Dialogs
{
}
