/// <summary>
/// One shared instance of T, made on first use.
/// </summary>
public class SingletonManager<T> where T : new()
{
	static T s_instance;

	public static T Get
	{
		get
		{
			if (null == s_instance)
			{
				s_instance = new T();
			}
			return s_instance;
		}
	}
}
