/*
 * Supplies the pieces behind the value tables. IntervalSequence is a resumable state machine that
 * lazily yields the range start..accuracy..stop, advanced one value per GenerateNext call. Close
 * releases its inner enumerator early. Two function objects wrap caller delegates so that each
 * input becomes a tuple of the inputs together with the delegate's result.
 */
using System;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace NumericalFunctions.Internal
{
    internal static class FunctionTableHelpers
    {
        /// <summary>
        /// StateIndex drives the machine: 0 means not started, 1 means the range enumerator has
        /// just been created, 2 means a value was just yielded, and 3 means finished and disposed.
        /// </summary>
        [SpecialName, CompilationMapping(SourceConstructFlags.Closure)]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class IntervalSequence : GeneratedSequenceBase<double>
        {
            // Fields
            public double accuracy;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IEnumerator<double> @enum;
            /// <summary>
            /// Holds the value most recently taken from the range enumerator while in state 2.
            /// </summary>
            public double SampleValue;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public int StateIndex;
            public double start;
            public double stop;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public double current;

            // Methods
            public IntervalSequence(double start, double stop, double accuracy, double sampleValue, IEnumerator<double> @enum, int stateIndex, double current)
            {
                this.start = start;
                this.stop = stop;
                this.accuracy = accuracy;
                this.SampleValue = sampleValue;
                this.@enum = @enum;
                this.StateIndex = stateIndex;
                this.current = current;
            }

            [DebuggerNonUserCode]
            public override IEnumerator<double> GetFreshEnumerator()
            {
                // Each enumeration gets its own instance in state 0 with no enumerator, so
                // separate enumerations of one sequence do not share position.
                return new IntervalSequence(this.start, this.stop, this.accuracy, 0d, null, 0, 0d);
            }

            public override int GenerateNext(ref IEnumerable<double> next)
            {
                // Once finished, further calls keep reporting the end without touching the
                // disposed enumerator.
                if (this.StateIndex == 3)
                {
                    this.current = 0d;
                    return 0;
                }
                if (this.StateIndex != 1)
                {
                    if (this.StateIndex == 2)
                    {
                        this.SampleValue = 0d;
                    }
                    else
                    {
                        // The range enumerator is only created on the first call, so building the
                        // sequence does no work until it is enumerated.
                        this.@enum = Operators.OperatorIntrinsics.RangeDouble(this.start, this.accuracy, this.stop).GetEnumerator();
                        this.StateIndex = 1;
                    }
                    // Trace for start 0, stop 1 and accuracy 0.5: successive calls yield 0, then
                    // 0.5, then 1, each returning 1. The fourth call finds MoveNext false and
                    // falls through to the finishing steps, returning 0.
                    if (this.@enum.MoveNext())
                    {
                        this.SampleValue = this.@enum.Current;
                        this.StateIndex = 2;
                        this.current = this.SampleValue;
                        // Returning 1 tells the base class a value is ready in LastGenerated.
                        return 1;
                    }
                }
                this.StateIndex = 3;
                // The enumerator is disposed as soon as it is exhausted, and the field is cleared
                // so later calls never reach it.
                LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<double>>(this.@enum);
                this.@enum = null;
                this.current = 0d;
                return 0;
            }

            public override void Close()
            {
                Exception exception = null;
                // The state is set to 3 before Dispose runs, so the loop ends even if Dispose
                // throws. Any exception is kept, unwrapped from RuntimeWrappedException when
                // needed, and rethrown after the loop.
                while (this.StateIndex != 3)
                {
                    try
                    {
                        // In state 0 no enumerator exists yet, so there is nothing to dispose.
                        if (this.StateIndex != 0)
                        {
                            this.StateIndex = 3;
                            LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<double>>(this.@enum);
                        }
                        this.StateIndex = 3;
                        this.current = 0d;
                    }
                    catch (Exception exception2)
                    {
                        RuntimeWrappedException wrapped = exception2 as RuntimeWrappedException;
                        exception = wrapped != null ? (Exception)wrapped.WrappedException : exception2;
                    }
                }
                if (exception != null)
                {
                    throw exception;
                }
            }

            public override bool CheckClose
            {
                get
                {
                    // True only in states 1 and 2, the states in which an enumerator may still be
                    // open and Close has work to do.
                    return this.StateIndex != 0 && this.StateIndex != 3;
                }
            }

            [DebuggerNonUserCode]
            public override double LastGenerated
            {
                get
                {
                    return this.current;
                }
            }
        }

        /// <summary>
        /// A two-argument function object that maps (x, y) to (x, y, f((x, y))), so the surface
        /// table can call it for every grid point.
        /// </summary>
        internal class SurfacePointFactory : OptimizedClosures.FSharpFunc<double, double, Tuple<double, double, double>>
        {
            // Methods
            internal SurfacePointFactory(Func<Tuple<double, double>, double> f)
            {
                this.Function = f;
            }

            /// <summary>
            /// Takes x and y as two arguments so InvokeFast can call it without building a curried
            /// closure for each pair.
            /// </summary>
            public override Tuple<double, double, double> Invoke(double x, double y)
            {
                return new Tuple<double, double, double>(x, y, this.Function.Invoke(new Tuple<double, double>(x, y)));
            }

            // Fields
            public Func<Tuple<double, double>, double> Function;
        }

        /// <summary>
        /// Maps x to (x, f(x)). Any exception thrown by f passes straight out to the table builder.
        /// </summary>
        internal class CurvePointFactory : FSharpFunc<double, Tuple<double, double>>
        {
            // Methods
            internal CurvePointFactory(Func<double, double> f)
            {
                this.Function = f;
            }

            public override Tuple<double, double> Invoke(double x)
            {
                return new Tuple<double, double>(x, this.Function.Invoke(x));
            }

            // Fields
            public Func<double, double> Function;
        }
    }
}
