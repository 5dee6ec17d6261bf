// Stand-in for Java.Lang.Runtime and Java.Lang.Math of Mono.Android. The app runs shell commands only to
// inject input (`input touchscreen tap x y`); there is no shell here, so a command is printed.
using System;

namespace Java.Lang
{
    public class Runtime : Object
    {
        static readonly Runtime runtime = new Runtime();

        Runtime() { }

        public static Runtime GetRuntime() => runtime;

        public Process Exec(string command)
        {
            Console.WriteLine("[exec] " + command);
            return new Process();
        }
    }

    public class Process : Object
    {
        internal Process() { }
    }

    public static class Math
    {
        public static double Floor(double a) => System.Math.Floor(a);
    }
}
