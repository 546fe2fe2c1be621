namespace PelriRia.TablesMaster.Utils
{
    /// <summary>CRC-32 (IEEE 802.3, reflected polynomial 0xEDB88320).</summary>
    public static class CRC32
    {
        private static readonly uint[] table = make_table();

        private static uint[] make_table()
        {
            uint[] t = new uint[256];
            for (uint n = 0; n < 256; n++)
            {
                uint c = n;
                for (int k = 0; k < 8; k++)
                    c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
                t[n] = c;
            }
            return t;
        }

        /// <summary>Continues the checksum crc over data; start with 0, so that chained calls equal one call over all the data.</summary>
        public static uint CRC32x(uint crc, byte[] data)
        {
            uint c = ~crc;
            foreach (byte b in data)
                c = table[(c ^ b) & 0xFF] ^ (c >> 8);
            return ~c;
        }
    }
}
