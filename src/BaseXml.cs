/// <summary>
/// Lazy singleton per closed type T: mInstance builds one T on first read; LoadData is an empty
/// virtual hook.
/// </summary>
public class BaseXml<T> : IReloadable where T : new() {
    protected string path;
    public virtual void LoadData() { }
    private static T instance;
    public static T mInstance {
        get {
            if (instance == null) {
                instance = new T();
            }
            return instance;
        }
    }
}
