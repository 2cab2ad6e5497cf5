/// <summary>
/// UI 消息（MessageEvent 的参数）
/// </summary>
public class Message
{
}
