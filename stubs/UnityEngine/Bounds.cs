// Stand-in for Unity's Bounds: an axis-aligned box given by its center and extents.
namespace UnityEngine
{
    public struct Bounds
    {
        private Vector3 mCenter;
        private Vector3 mExtents;

        public Bounds(Vector3 center, Vector3 size)
        {
            mCenter = center;
            mExtents = size * 0.5f;
        }

        /// <summary>
        /// Read-only in this stub, whereas Unity's Bounds also lets center, size and extents be
        /// set.
        /// </summary>
        public Vector3 center
        {
            get { return mCenter; }
        }

        public Vector3 size
        {
            get { return mExtents * 2f; }
        }

        public Vector3 extents
        {
            get { return mExtents; }
        }

        public Vector3 min
        {
            get { return mCenter - mExtents; }
        }

        public Vector3 max
        {
            get { return mCenter + mExtents; }
        }

        public void Encapsulate(Vector3 point)
        {
            SetMinMax(Vector3.Min(min, point), Vector3.Max(max, point));
        }

        public void Encapsulate(Bounds bounds)
        {
            Encapsulate(bounds.min);
            Encapsulate(bounds.max);
        }

        private void SetMinMax(Vector3 min, Vector3 max)
        {
            mExtents = (max - min) * 0.5f;
            mCenter = min + mExtents;
        }
    }
}
