namespace Weltador.Uma.Utility
{
    /// <summary>
    /// A platform-neutral ARGB colour; the default value is all zeros (transparent black).
    /// </summary>
    public struct UmaColor
    {
        public UmaColor(byte a, byte r, byte g, byte b)
        {
            A = a;
            R = r;
            G = g;
            B = b;
        }

        public byte A { get; }

        public byte R { get; }

        public byte G { get; }

        public byte B { get; }
    }
}
