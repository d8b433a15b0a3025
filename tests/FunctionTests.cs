/*
 * Tests call engine functions the way the engine does, through a helper that passes numbered
 * arguments and a context carrying a culture. They check run's waiting and output, setitem's
 * indexing and padding, that str and string ignore the working culture, and how vartype names
 * runtime types.
 */
using System.Diagnostics;
using System.Globalization;
using org.matheval;
using org.matheval.Functions;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Ruft die Funktionen so auf, wie die Engine es tut.
    /// </summary>
    public class FunctionTests
    {
        /// <summary>
        /// A culture name of "" yields the invariant culture.
        /// </summary>
        private static object Call(IFunction function, string culture, params object[] values)
        {
            var args = new Dictionary<string, object>();
            for (var i = 0; i < values.Length; i++)
            {
                // Keys are 1-based, so three values become "1", "2" and "3".
                args[(i + 1).ToString(CultureInfo.InvariantCulture)] = values[i];
            }
            return function.Execute(args, new ExpressionContext { WorkingCulture = new CultureInfo(culture) });
        }

        [Fact]
        public void RunWaitsAndCombinesStdoutAndStderr()
        {
            // The shell writes "out" to stdout and "err" to stderr, and the expected text joins
            // them in that order.
            Assert.Equal("out\nerr\n", Call(new runFunction(), "", "/bin/sh", true, "-c \"echo out; echo err 1>&2\""));
        }

        [Fact]
        public void RunOfMissingFileSaysFileNotFound()
        {
            Assert.Equal("File not found", Call(new runFunction(), "", "/no/such/file", true));
        }

        [Fact]
        public void RunWithoutWaitingReturnsAtOnceWithEmptyText()
        {
            var watch = Stopwatch.StartNew();
            Assert.Equal("", Call(new runFunction(), "", "/bin/sleep", false, "5"));
            // Sleeping 5 seconds against a 3-second bound shows the call does not wait for the
            // process.
            Assert.True(watch.Elapsed < TimeSpan.FromSeconds(3));
        }

        /// <summary>
        /// Per the expectations, the index is 1-based: 5 on a two-item list pads with empty items,
        /// and 0 leaves the list unchanged.
        /// </summary>
        [Theory]
        [InlineData(2, "a,b,c", "a,X,c")]
        [InlineData(5, "a,b", "a,b,,,X")]
        [InlineData(0, "a,b", "a,b")]
        public void SetitemSetsPadsOrKeepsTheList(int index, string list, string expected)
        {
            // The index is passed as decimal, matching how Program types numeric arguments.
            Assert.Equal(expected, Call(new setitemFunction(), "", (decimal)index, list, "X"));
        }

        [Fact]
        public void SetitemIsDefinedUnderItsOwnName()
        {
            Assert.All(new setitemFunction().GetInfo(), d => Assert.Equal("setitem", d.Name));
        }

        [Theory]
        [InlineData(typeof(strFunction))]
        [InlineData(typeof(stringFunction))]
        public void StrGivesInvariantTextInGermanContext(Type type)
        {
            // Under de-DE, 1234.5 would use a comma, so "1234.5" shows the result ignores
            // WorkingCulture.
            Assert.Equal("1234.5", Call((IFunction)Activator.CreateInstance(type), "de-DE", 1234.5m));
        }

        /// <summary>
        /// Both null and DBNull map to "NULL".
        /// </summary>
        public static TheoryData<object, string> VartypeCases => new TheoryData<object, string>
        {
            { 3, "INT" }, { 1.5m, "FP" }, { 1.5d, "FP" }, { DateTime.Today, "DAT" }, { true, "BOOL" },
            { "a", "STR" }, { TimeSpan.Zero, "TIM" }, { DBNull.Value, "NULL" }, { null, "NULL" }, { new object(), "OBJ" },
        };

        [Theory]
        [MemberData(nameof(VartypeCases))]
        public void VartypeNamesTheRuntimeType(object value, string expected)
        {
            Assert.Equal(expected, Call(new vartypeFunction(), "", value));
        }
    }
}
