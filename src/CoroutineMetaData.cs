/// <summary>
/// Held by GUIPnSearch beside its destroy-entry coroutine; nothing reads or writes it.
/// </summary>
public class CoroutineMetaData
{
}
