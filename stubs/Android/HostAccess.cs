// Stand-in for Android's own access to Mono.Android: the host (stubs/host) and the tests use its internals.
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Host")]
[assembly: InternalsVisibleTo("SymeLio.Tests")]
