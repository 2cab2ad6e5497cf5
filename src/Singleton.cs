/// <summary>
/// 单例基类：第一次访问时创建唯一的 T（与 BaseXml 同样的写法，不带 IReloadable）。
/// </summary>
public class Singleton<T> where T : class, new()
{
    private static T instance;

    public static T mInstance
    {
        get
        {
            if (instance == null)
            {
                instance = new T();
            }
            return instance;
        }
    }
}
