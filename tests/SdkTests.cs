/*
 * Checks SDK helpers that need no host: CLateBinding, which reads properties and calls methods on
 * an object by name; AssemblyInfoReader, which reports assembly attributes; and the international
 * date and time formatters. The attributes declared below are the values the reader must return
 * for this test assembly. LateTarget gives late binding a writable property, a read-only one, a
 * three-argument method and a method that throws.
 */
using System;
using System.Reflection;
using CALLABEX.RMS.Plugin;
using CALLABEX.RMS.Plugin.Scheduling;
using Xunit;

[assembly: AssemblyTitle("CALLABEX.Tests title")]
[assembly: AssemblyDescription("Tests of the plug-in")]
[assembly: AssemblyProduct("Test product")]
[assembly: AssemblyCompany("Test company")]
[assembly: AssemblyCopyright("Copyright test")]
[assembly: AssemblyTrademark("Test trademark")]
[assembly: AssemblyVersion("1.2.3.4")]

namespace CALLABEX.Tests
{
    /// <summary>
    /// Each member covers one case, and Fail throws so that the failure path of a late-bound call
    /// can be checked.
    /// </summary>
    public class LateTarget
    {
        public string Name { get; set; } = "room";
        public int Count => 42;
        public string Join(string a, int b, bool c) => a + b + c;
        public string Fail() => throw new InvalidOperationException();
    }

    public class SdkTests
    {
        [Fact]
        public void LateBindingReadsPropertiesAndCallsMethodsWithSeveralArguments()
        {
            var late = new CLateBinding(new LateTarget());
            Assert.Equal("room", late.GetStringProperty("Name"));
            Assert.Equal(42, late.GetIntegerProperty("Count"));
            late.SetProperty("Name", "hall");
            Assert.Equal("hall", late.GetStringProperty("Name"));
            // Join concatenates its arguments, so the bool is written as True or False. GetMethod
            // returns the raw result object.
            Assert.Equal("x7True", late.GetStringMethod("Join", "x", 7, true));
            Assert.Equal("x7False", late.GetMethod("Join", "x", 7, false));
        }

        [Fact]
        public void LateBindingFallsBackOnMissingMembersFailuresAndNullObjects()
        {
            var late = new CLateBinding(new LateTarget());
            // None of these calls throws. A missing member gives null or an empty string, a string
            // result read as a bool gives false, an exception inside the method gives 0, and a
            // wrong argument count gives null.
            Assert.Null(late.GetProperty("Missing"));
            Assert.Equal(string.Empty, late.GetStringMethod("Missing", 1, 2));
            Assert.False(late.GetBooleanMethod("Join", "x", 1, true));
            Assert.Equal(0, late.GetIntegerMethod("Fail"));
            Assert.Null(late.GetMethod("Join", "wrong count"));

            // With a null target every getter returns its type's default, SetProperty returns
            // without throwing, and the underlying object is null.
            var none = new CLateBinding(null);
            Assert.Null(none.GetProperty("Name"));
            Assert.Null(none.GetMethod("Join", "x", 1, true));
            Assert.Equal(string.Empty, none.GetStringProperty("Name"));
            Assert.Equal(0, none.GetLongProperty("Count"));
            none.SetProperty("Name", "ignored");
            Assert.Null(none.GetUnderlyingObject());
        }

        [Fact]
        public void AssemblyInfoReaderReadsTheAttributes()
        {
            // The values must match the attributes declared at the top of this file exactly.
            var reader = new AssemblyInfoReader(typeof(SdkTests).Assembly);
            Assert.Equal("CALLABEX.Tests title", reader.AssemblyTitle);
            Assert.Equal("Tests of the plug-in", reader.AssemblyDescription);
            Assert.Equal("Test product", reader.AssemblyProduct);
            Assert.Equal("Test company", reader.AssemblyCompany);
            Assert.Equal("Copyright test", reader.AssemblyCopyright);
            Assert.Equal("Test trademark", reader.AssemblyTrademark);
            Assert.Equal("1.2.3.4", reader.AssemblyVersion);
        }

        [Fact]
        public void AssemblyInfoReaderFallsBackWithoutAttributes()
        {
            // The default constructor reads the SDK assembly, which carries none of the attributes.
            var reader = new AssemblyInfoReader();
            // Without the attributes the title is still reported, while every other string comes
            // back empty.
            Assert.Equal("CALLABEX.RMS.Plugin", reader.AssemblyTitle);
            Assert.Equal("", reader.AssemblyDescription);
            Assert.Equal("", reader.AssemblyProduct);
            Assert.Equal("", reader.AssemblyCompany);
            Assert.Equal("", reader.AssemblyCopyright);
            Assert.Equal("", reader.AssemblyTrademark);
        }

        [Fact]
        public void InternationalDateAndTimeStrings()
        {
            var when = new DateTime(2024, 3, 15, 21, 5, 7);
            // Dates use yyyyMMdd and times use 24-hour HH:mm:ss, so 21:05:07 stays 21:05:07,
            // 09:05:07 keeps its leading zero, and the combined form joins the two with a space.
            Assert.Equal("20240315", RMSPluginHost.GetInternationalDateString(when));
            Assert.Equal("21:05:07", RMSPluginHost.GetInternationalTimeString(when));
            Assert.Equal("20240315 09:05:07", RMSPluginHost.GetInternationalDateTimeString(new DateTime(2024, 3, 15, 9, 5, 7)));
        }
    }
}
