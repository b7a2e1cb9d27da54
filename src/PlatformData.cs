/*
 * Plain holder for eight readings, four corners on a left side and four on a right side. Its sums
 * build upward: corner pairs give each side's front and rear, those give front, rear, left and
 * right, and those give the total. No reading is checked or limited, so every sum uses the values
 * as stored.
 */
using UnityEngine;

public class PlatformData
{
    public float weight_Left_FrontLeft = 0;
    public float weight_Left_FrontRight = 0;
    public float weight_Left_RearLeft = 0;
    public float weight_Left_RearRight = 0;

    public float weight_Right_FrontLeft = 0;
    public float weight_Right_FrontRight = 0;
    public float weight_Right_RearLeft = 0;
    public float weight_Right_RearRight = 0;

    public float GetLeftFrontWeight()
    {
        return weight_Left_FrontLeft + weight_Left_FrontRight;
    }

    public float GetLeftRearWeight()
    {
        return weight_Left_RearLeft + weight_Left_RearRight;
    }

    public float GetRightFrontWeight()
    {
        return weight_Right_FrontLeft + weight_Right_FrontRight;
    }

    public float GetRightRearWeight()
    {
        return weight_Right_RearLeft + weight_Right_RearRight;
    }

    public float GetFrontWeight()
    {
        return GetLeftFrontWeight() + GetRightFrontWeight();
    }

    public float GetRearWeight()
    {
        return GetLeftRearWeight() + GetRightRearWeight();
    }

    public float GetLeftWeight()
    {
        return GetLeftFrontWeight() + GetLeftRearWeight();
    }

    public float GetRightWeight()
    {
        return GetRightFrontWeight() + GetRightRearWeight();
    }

    public float GetTotalWeight()
    {
        // Example: readings of 10 at each left corner and 5 at each right corner give left 40,
        // right 20 and total 60.
        return GetLeftWeight() + GetRightWeight();
    }

    public float GetMaxWeight()
    {
        // Each call builds a new array for Mathf.Max; with all readings zeroed the result is 0.
        return Mathf.Max(new float[] { weight_Left_FrontLeft, weight_Left_FrontRight, weight_Left_RearLeft, weight_Left_RearRight, weight_Right_FrontLeft, weight_Right_FrontRight, weight_Right_RearLeft, weight_Right_RearRight });
    }

    public float GetMaxLeftWeight()
    {
        return Mathf.Max(new float[] { weight_Left_FrontLeft, weight_Left_FrontRight, weight_Left_RearLeft, weight_Left_RearRight});
    }

    public float GetMaxRightWeight()
    {
        return Mathf.Max(new float[] { weight_Right_FrontLeft, weight_Right_FrontRight, weight_Right_RearLeft, weight_Right_RearRight });
    }

    public float GetMinWeight()
    {
        return Mathf.Min(new float[] { weight_Left_FrontLeft, weight_Left_FrontRight, weight_Left_RearLeft, weight_Left_RearRight, weight_Right_FrontLeft, weight_Right_FrontRight, weight_Right_RearLeft, weight_Right_RearRight });
    }
}
