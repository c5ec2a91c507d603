// Stand-in for Unity's Matrix4x4: a 4x4 matrix acting on column vectors (m[row, column] as Unity's mRC).
namespace UnityEngine
{
    public struct Matrix4x4
    {
        // Element (r, c) of Unity's matrix is element M(r+1)(c+1) here.
        private System.Numerics.Matrix4x4 mM;

        private Matrix4x4(System.Numerics.Matrix4x4 m)
        {
            mM = m;
        }

        public Matrix4x4 inverse
        {
            get
            {
                System.Numerics.Matrix4x4 r;
                return System.Numerics.Matrix4x4.Invert(mM, out r) ? new Matrix4x4(r) : new Matrix4x4(new System.Numerics.Matrix4x4());
            }
        }

        public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s)
        {
            float x = q.x, y = q.y, z = q.z, w = q.w;
            return new Matrix4x4(new System.Numerics.Matrix4x4(
                (1f - 2f * (y * y + z * z)) * s.x, 2f * (x * y - w * z) * s.y, 2f * (x * z + w * y) * s.z, pos.x,
                2f * (x * y + w * z) * s.x, (1f - 2f * (x * x + z * z)) * s.y, 2f * (y * z - w * x) * s.z, pos.y,
                2f * (x * z - w * y) * s.x, 2f * (y * z + w * x) * s.y, (1f - 2f * (x * x + y * y)) * s.z, pos.z,
                0f, 0f, 0f, 1f));
        }

        public Vector3 MultiplyPoint(Vector3 v)
        {
            Vector3 p = MultiplyPoint3x4(v);
            float w = mM.M41 * v.x + mM.M42 * v.y + mM.M43 * v.z + mM.M44;
            return p / w;
        }

        public Vector3 MultiplyPoint3x4(Vector3 v)
        {
            return MultiplyVector(v) + new Vector3(mM.M14, mM.M24, mM.M34);
        }

        public Vector3 MultiplyVector(Vector3 v)
        {
            return new Vector3(
                mM.M11 * v.x + mM.M12 * v.y + mM.M13 * v.z,
                mM.M21 * v.x + mM.M22 * v.y + mM.M23 * v.z,
                mM.M31 * v.x + mM.M32 * v.y + mM.M33 * v.z);
        }

        public static Matrix4x4 operator *(Matrix4x4 a, Matrix4x4 b)
        {
            return new Matrix4x4(a.mM * b.mM);
        }
    }
}
