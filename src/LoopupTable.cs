using System;

/// <summary>
/// Sine and cosine of each whole degree 0 to 359, so SynEntity turns a direction into a step
/// without calling Math each frame.
/// </summary>
public static class LoopupTable
{
    public static readonly double[] LoopupTableSin = Build(Math.Sin);
    public static readonly double[] LoopupTableCos = Build(Math.Cos);

    private static double[] Build(Func<double, double> f)
    {
        double[] table = new double[360];
        for (int i = 0; i < table.Length; i++)
        {
            table[i] = f(i * Math.PI / 180.0);
        }
        return table;
    }
}
