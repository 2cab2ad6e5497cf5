// Stand-in for Boo.Lang.List<T> from Boo.Lang.dll (old Unity): a plain list.
namespace Boo.Lang
{
    public class List<T> : System.Collections.Generic.List<T> { }
}
