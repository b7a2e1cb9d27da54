/*
 * Exposes values as boxed objects: three image file names and twelve weight shares in whole
 * percent, all read from static state in SaveAndExport and GameManager.Data. Each name joins the
 * prefix, view name and suffix that SaveAndExport uses for its files, so it names the most recent
 * export's file. Before any export the prefix is null, which concatenates as empty. Each share
 * divides one reading or sum by the total of all eight readings and rounds with Mathf.RoundToInt.
 * It returns 0 when that total is 0.
 */
using UnityEngine;

public class GP_ImageExporter : MonoBehaviour
{
    public object GetAnteriorPosteriorImageString()
    {
        return SaveAndExport.ImagePrefixe + SaveAndExport.AnteriorPosteriorName + SaveAndExport.ImageSuffixe;
    }

    public object GetMedioLateralImageString()
    {
        return SaveAndExport.ImagePrefixe + SaveAndExport.MedioLateralName + SaveAndExport.ImageSuffixe;
    }

    public object GetDetailedImageString()
    {
        return SaveAndExport.ImagePrefixe + SaveAndExport.DetailedName + SaveAndExport.ImageSuffixe;
    }

    public object GetTotalFront()
    {
        // Example: front 30 and total 70 give 42.857, returned as 43. The 0 check keeps a 0/0 NaN
        // from reaching the rounding.
        return GameManager.Data.GetTotalWeight() == 0 ? 0 : Mathf.RoundToInt((GameManager.Data.GetFrontWeight() / GameManager.Data.GetTotalWeight()) * 100);
    }

    public object GetTotalRear()
    {
        return GameManager.Data.GetTotalWeight() == 0 ? 0 : Mathf.RoundToInt((GameManager.Data.GetRearWeight() / GameManager.Data.GetTotalWeight()) * 100);
    }

    public object GetTotalLeft()
    {
        return GameManager.Data.GetTotalWeight() == 0 ? 0 : Mathf.RoundToInt((GameManager.Data.GetLeftWeight() / GameManager.Data.GetTotalWeight()) * 100);
    }

    public object GetTotalRight()
    {
        return GameManager.Data.GetTotalWeight() == 0 ? 0 : Mathf.RoundToInt((GameManager.Data.GetRightWeight() / GameManager.Data.GetTotalWeight()) * 100);
    }

    /// <summary>
    /// Detailed cells are divided by the total of both sides, so all eight cells together come to
    /// about 100, not each side. Mathf.RoundToInt sends halves to the even integer: eight equal
    /// cells at 12.5 each return 12, summing to 96.
    /// </summary>
    public object GetLeftFrontLeft()
    {
        return GameManager.Data.GetTotalWeight() == 0 ? 0 : Mathf.RoundToInt((GameManager.Data.weight_Left_FrontLeft / GameManager.Data.GetTotalWeight()) * 100);
    }

    public object GetLeftFrontRight()
    {
        return GameManager.Data.GetTotalWeight() == 0 ? 0 : Mathf.RoundToInt((GameManager.Data.weight_Left_FrontRight / GameManager.Data.GetTotalWeight()) * 100);
    }

    public object GetLeftRearLeft()
    {
        return GameManager.Data.GetTotalWeight() == 0 ? 0 : Mathf.RoundToInt((GameManager.Data.weight_Left_RearLeft / GameManager.Data.GetTotalWeight()) * 100);
    }

    public object GetLeftRearRight()
    {
        return GameManager.Data.GetTotalWeight() == 0 ? 0 : Mathf.RoundToInt((GameManager.Data.weight_Left_RearRight / GameManager.Data.GetTotalWeight()) * 100);
    }

    public object GetRightFrontLeft()
    {
        return GameManager.Data.GetTotalWeight() == 0 ? 0 : Mathf.RoundToInt((GameManager.Data.weight_Right_FrontLeft / GameManager.Data.GetTotalWeight()) * 100);
    }

    public object GetRightFrontRight()
    {
        return GameManager.Data.GetTotalWeight() == 0 ? 0 : Mathf.RoundToInt((GameManager.Data.weight_Right_FrontRight / GameManager.Data.GetTotalWeight()) * 100);
    }

    public object GetRightRearLeft()
    {
        return GameManager.Data.GetTotalWeight() == 0 ? 0 : Mathf.RoundToInt((GameManager.Data.weight_Right_RearLeft / GameManager.Data.GetTotalWeight()) * 100);
    }

    public object GetRightRearRight()
    {
        return GameManager.Data.GetTotalWeight() == 0 ? 0 : Mathf.RoundToInt((GameManager.Data.weight_Right_RearRight / GameManager.Data.GetTotalWeight()) * 100);
    }
}
