/// <summary>
/// A named event; AppEvent&lt;T&gt; adds a typed data payload under the same name.
/// </summary>
public class AppEvent
{
    public string name;

    public AppEvent(string name)
    {
        this.name = name;
    }
}

public class AppEvent<T> : AppEvent
{
    public T data;

    public AppEvent(string name, T data) : base(name)
    {
        this.data = data;
    }
}
