/*
 * Prints sin(x) for x from 0 to 1 in steps of 0.25, then x*y over a grid with x from 0 to 1 and y
 * from 1 to 2.
 */
using System;
using NumericalFunctions;

namespace NumericalFunctions.Example
{
    internal static class Program
    {
        private static void Main()
        {
            Console.WriteLine("x\tsin(x)");
            foreach (var point in FunctionValues.CreateFunctionValuesTable(x => Math.Sin(x), 0d, 1d, 0.25d))
            {
                // The format keeps at most four decimals, so sin(0.25) prints as 0.2474.
                Console.WriteLine($"{point.Item1}\t{point.Item2:0.####}");
            }
            Console.WriteLine();
            Console.WriteLine("x\ty\tx*y");
            foreach (var point in FunctionValues.CreateFunctionValuesTable(p => p.Item1 * p.Item2, 0d, 1d, 1d, 2d, 0.25d))
            {
                Console.WriteLine($"{point.Item1}\t{point.Item2}\t{point.Item3}");
            }
        }
    }
}
