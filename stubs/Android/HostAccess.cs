// The stand-in host (stubs/host) and the tests drive the Android stand-in through its internal members.
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Host")]
[assembly: InternalsVisibleTo("SymeLio.Tests")]
