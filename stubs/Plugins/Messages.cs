// Stand-in for the com.ootii.Messages plugin: the game only imports the namespace, so it holds one empty type.
namespace com.ootii.Messages
{
    internal static class MessagesNamespace { }
}
