namespace QUALARA{

public class Math_QUALARA
{
    // p_val kept within [p_min, p_max].
    public static float ClipMinMax(float p_val, float p_min, float p_max)
    {
        // If p_min > p_max, the result is p_min for values below p_min and p_max otherwise.
        if(p_val < p_min)
            return p_min;
        if(p_val > p_max)
            return p_max;
        return p_val;
    }

    // p_val moved towards 0 by the size of p_step (either sign), never past 0.
    public static float ToZero(float p_val, float p_step)
    {
        // E.g. ToZero(-5, 2) is -3 and ToZero(1, -2) is 0.
        p_step = System.Math.Abs(p_step);
        if(p_val > 0f)
            return p_val > p_step ? p_val - p_step : 0f;
        if(p_val < 0f)
            return p_val < -p_step ? p_val + p_step : 0f;
        return 0f;
    }
}

}
