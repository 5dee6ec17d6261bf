// Stand-in for Java.Lang.String of Mono.Android: a Java string handed to the app as a Java.Lang.Object.
namespace Java.Lang
{
    public sealed class String : Object
    {
        readonly string value;

        public String(string value) { this.value = value; }

        public override string ToString() => value;
    }
}
