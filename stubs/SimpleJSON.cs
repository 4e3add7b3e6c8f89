// Stand-in for the SimpleJSON library (outside code, not in this project): src/ only names the namespace (MainCameraMove.cs `using SimpleJSON;`) and calls none of its members.
namespace SimpleJSON
{
    public abstract class JSONNode { }
}
