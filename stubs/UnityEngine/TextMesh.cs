// Stand-in for Unity's TextMesh: text and character size; its size (half a character
// size wide per character of the longest line, one character size high per line) gives the
// bounds of the Renderer on the same object.
namespace UnityEngine
{
    public class TextMesh : Component
    {
        [SerializeField]
        private string mText = "";
        [SerializeField]
        private float mCharacterSize = 1f;

        public string text
        {
            get { return mText; }
            set { mText = value; }
        }

        public float characterSize
        {
            get { return mCharacterSize; }
            set { mCharacterSize = value; }
        }

        internal Bounds LocalBounds()
        {
            string[] lines = (mText ?? "").Split('\n');
            int longest = 0;
            foreach (string line in lines)
            {
                longest = System.Math.Max(longest, line.Length);
            }
            return new Bounds(Vector3.zero, new Vector3(0.5f * mCharacterSize * longest, mCharacterSize * lines.Length, 0f));
        }
    }
}
