namespace WELRINOR
{
    /// <summary>
    /// 音量 (0到1)
    /// </summary>
    public class AudioManager
    {
        /// <summary>
        /// Both volumes default to full. GameStart overwrites them from SetData.
        /// </summary>
        public float MusicVolume = 1f;
        public float SoundVolume = 1f;
    }
}
