/*
 * Checks with xUnit that FunctionValues splits an interval into evenly spaced points, including
 * both ends, and tabulates functions of one or two variables in order.
 */
using System;
using NumericalFunctions;
using Xunit;

namespace NumericalFunctions.Tests
{
    public class FunctionValuesTests
    {
        [Theory]
        [InlineData(0d, 1d, 0.25d, new[] { 0d, 0.25d, 0.5d, 0.75d, 1d })]
        [InlineData(1d, 0d, -0.5d, new[] { 1d, 0.5d, 0d })]
        [InlineData(0d, 1d, -0.5d, new double[0])]
        public void SplitIntervalWithPresicion_GivesThePointsFromStartToStop(double start, double stop, double accuracy, double[] expected)
        {
            Assert.Equal(expected, FunctionValues.SplitIntervalWithPresicion(start, stop, accuracy));
        }

        [Fact]
        public void SplitIntervalWithPresicion_ThrowsOnZeroStep()
        {
            Assert.Throws<ArgumentException>(() => FunctionValues.SplitIntervalWithPresicion(0d, 1d, 0d));
        }

        [Fact]
        public void CreateFunctionValuesTable_TabulatesCurveInOrder()
        {
            var table = FunctionValues.CreateFunctionValuesTable(x => x * x, 0d, 1d, 0.5d);
            Assert.Equal(new[] { Tuple.Create(0d, 0d), Tuple.Create(0.5d, 0.25d), Tuple.Create(1d, 1d) }, table);
        }

        [Fact]
        public void CreateFunctionValuesTable_TabulatesSurfaceOverFullGrid()
        {
            var table = FunctionValues.CreateFunctionValuesTable(p => p.Item1 * 10 + p.Item2, 0d, 1d, 0d, 2d, 1d);
            // x is the outer loop: each x meets every y before advancing, so 2 x values times 3 y
            // values give 6 rows.
            Assert.Equal(new[] { Tuple.Create(0d, 0d, 0d), Tuple.Create(0d, 1d, 1d), Tuple.Create(0d, 2d, 2d), Tuple.Create(1d, 0d, 10d), Tuple.Create(1d, 1d, 11d), Tuple.Create(1d, 2d, 12d) }, table);
        }
    }
}
