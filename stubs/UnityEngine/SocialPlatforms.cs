// Stand-in for the Unity engine: the social platforms namespace (only imported by the code)
namespace UnityEngine.SocialPlatforms
{
	public interface ISocialPlatform { }
}
