// Stand-in for Unity's video playback (UnityEngine.Video): the player holds the clip it is given.
namespace UnityEngine.Video
{
    public partial class VideoClip : Object { }

    public partial class VideoPlayer : Behaviour
    {
        public VideoClip clip { get; set; }
    }
}
