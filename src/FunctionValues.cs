/*
 * Builds tables of function values by sampling an interval from start to stop in steps of
 * accuracy, then pairing each sample with its function value. The curve overload maps every x to
 * (x, f(x)). The surface overload samples x and y with the same step and evaluates f at every (x,
 * y) pair of the grid. Both overloads get their samples from SplitIntervalWithPresicion.
 */
using System;
using Microsoft.FSharp.Core;
using System.Linq;
using NumericalFunctions.Internal;
namespace NumericalFunctions
{
    [Serializable, CompilationMapping(SourceConstructFlags.Module)]
    public class FunctionValues
    {
        [CompilationArgumentCounts(new[] { 1, 1, 1 })]
        public static double[] SplitIntervalWithPresicion(double start, double stop, double accuracy)
        {
            // The sequence is built with its state reset and then drained into an array, so
            // samples run from start upward by accuracy; for example, start 0, stop 1 and accuracy
            // 0.5 give [0, 0.5, 1].
            return new FunctionTableHelpers.IntervalSequence(start, stop, accuracy, 0d, null, 0, 0d).ToArray<double>();
        }
        public static Tuple<double, double, double>[] CreateFunctionValuesTable(Func<Tuple<double, double>, double> f, double startX, double endX, double startY, double endY, double accuracy)
        {
            double[] xPoints = FunctionValues.SplitIntervalWithPresicion(startX, endX, accuracy);
            // The y axis reuses the same step, so the grid has xPoints.Length times yPoints.Length
            // entries.
            double[] yPoints = FunctionValues.SplitIntervalWithPresicion(startY, endY, accuracy);
            // The factory turns each (x, y) into (x, y, f((x, y))), calling f with the pair packed
            // as one tuple.
            FSharpFunc<double, FSharpFunc<double, Tuple<double, double, double>>> func = new FunctionTableHelpers.SurfacePointFactory(f);
            // One point for each (x, y) of the full grid, x in the outer order and y in the inner.
            return xPoints.SelectMany(x => yPoints, (x, y) => FSharpFunc<double, double>.InvokeFast(func, x, y)).ToArray();
        }
        public static Tuple<double, double>[] CreateFunctionValuesTable(Func<double, double> f, double startX, double endX, double accuracy)
        {
            var xPoints = FunctionValues.SplitIntervalWithPresicion(startX, endX, accuracy);
            var func = new FunctionTableHelpers.CurvePointFactory(f);
            if (xPoints == null)
            {
                Operators.Raise<Unit>(new ArgumentNullException("array"));
            }
            int length = xPoints.Length;
            Tuple<double, double>[] table = new Tuple<double, double>[length];
            for (int i = 0; i < length; i++)
            {
                // Entries keep the order of the samples, so table[i] is (xPoints[i],
                // f(xPoints[i])).
                table[i] = func.Invoke(xPoints[i]);
            }
            return table;
        }
    }
}
