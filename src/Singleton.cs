/*
 * Lazily created, process-wide instance of a plain class: the first read of Instance makes it
 * with the public parameterless constructor, and every later read returns that same object.
 */
public class Singleton<T> where T : class, new()
{
    private static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new T();
            }
            return _instance;
        }
    }
}
