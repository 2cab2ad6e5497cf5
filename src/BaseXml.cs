public class BaseXml<T> : IReloadable where T : new() {
    protected string path;
    public virtual void LoadData() { }
    private static T instance;
    /// <summary>
    /// The first access creates the instance, and each T gets its own. LoadData is not called here.
    /// </summary>
    public static T mInstance {
        get {
            if (BaseXml<T>.instance == null) {
                BaseXml<T>.instance = new T();
            }
            return BaseXml<T>.instance;
        }
    }
}
