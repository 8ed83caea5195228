/*
 * Computes a table-driven CRC-32 checksum, either in steps through the HashAlgorithm pipeline or
 * in one call through the static Compute overloads. Both paths use CalculateHash, which folds
 * bytes into a running register through a 256-entry lookup table built by InitializeTable. The
 * table for the default polynomial is kept in a static field and reused by later instances and
 * calls. Instances keep the register in hash, reset it to the seed in Initialize, and in HashFinal
 * invert it and return four big-endian bytes. Compute returns the inverted register as a uint.
 */
using System.Security.Cryptography;

namespace DRDModeler.DataProviderService
{
    /// <summary>
    /// CRC-32 checksum exposed as a hash algorithm.
    /// </summary>
    internal class Crc32 : HashAlgorithm
    {
        /// <summary>
        /// The table build below shifts right, so each input bit is processed least significant
        /// first.
        /// </summary>
        private const uint DefaultPolynomial = 0xEDB88320u;
        /// <summary>
        /// Starting register value; with the final inversion, an empty input gives ~0xFFFFFFFF = 0.
        /// </summary>
        private const uint DefaultSeed = 0xFFFFFFFFu;

        /// <summary>
        /// Filled by the first InitializeTable call with the default polynomial and returned to
        /// every later such call; other polynomials are rebuilt on each call.
        /// </summary>
        private static uint[] defaultTable;

        /// <summary>
        /// Running register between HashCore calls, kept uninverted; the inversion happens only in
        /// HashFinal.
        /// </summary>
        private uint hash;
        private readonly uint seed;
        private readonly uint[] table;

        public Crc32()
        {
            table = InitializeTable(DefaultPolynomial);
            seed = DefaultSeed;
            Initialize();
        }

        public Crc32(uint polynomial, uint seed)
        {
            table = InitializeTable(polynomial);
            this.seed = seed;
            Initialize();
        }

        /// <summary>
        /// Resets the register so one instance can start a new checksum; both constructors call it
        /// so the first block starts from the seed rather than 0.
        /// </summary>
        public override void Initialize()
        {
            hash = seed;
        }

        protected override void HashCore(byte[] buffer, int start, int length)
        {
            // Each block continues from the current register, so input split over several blocks
            // gives the same result as one block.
            hash = CalculateHash(table, hash, buffer, start, length);
        }

        protected override byte[] HashFinal()
        {
            // Example: a register of 0xEDCBA987 inverts to 0x12345678 and is returned as bytes 12
            // 34 56 78.
            byte[] hashBuffer = ToBigEndianBytes(~hash);
            HashValue = hashBuffer;
            return hashBuffer;
        }

        public override int HashSize
        {
            get { return 32; }
        }

        public static uint Compute(byte[] buffer)
        {
            // A null buffer fails at buffer.Length.
            return ~CalculateHash(InitializeTable(DefaultPolynomial), DefaultSeed, buffer, 0, buffer.Length);
        }

        public static uint Compute(uint seed, byte[] buffer)
        {
            // The seed is used as the raw register, not inverted, so continuing from an earlier
            // Compute result means passing its complement.
            return ~CalculateHash(InitializeTable(DefaultPolynomial), seed, buffer, 0, buffer.Length);
        }

        public static uint Compute(uint polynomial, uint seed, byte[] buffer)
        {
            return ~CalculateHash(InitializeTable(polynomial), seed, buffer, 0, buffer.Length);
        }

        private static uint[] InitializeTable(uint polynomial)
        {
            if (polynomial == DefaultPolynomial && defaultTable != null)
            {
                return defaultTable;
            }

            uint[] createTable = new uint[256];
            for (int i = 0; i < 256; i++)
            {
                uint entry = (uint)i;
                for (int j = 0; j < 8; j++)
                {
                    // Each of the eight steps shifts one bit out on the right and, when that bit
                    // was 1, XORs in the polynomial; entry 0 therefore stays 0.
                    if ((entry & 1u) == 1u)
                    {
                        entry = (entry >> 1) ^ polynomial;
                    }
                    else
                    {
                        entry >>= 1;
                    }
                }
                createTable[i] = entry;
            }

            if (polynomial == DefaultPolynomial)
            {
                defaultTable = createTable;
            }

            return createTable;
        }

        private static uint CalculateHash(uint[] table, uint seed, byte[] buffer, int start, int size)
        {
            uint crc = seed;
            // Covers size bytes from start; a size of 0 returns the seed unchanged.
            for (int i = start; i < start + size; i++)
            {
                // The input byte XORed with the register's low byte selects a table entry, which
                // is XORed with the register shifted right by one byte.
                crc = (crc >> 8) ^ table[(buffer[i] ^ crc) & 0xFFu];
            }
            return crc;
        }

        private static byte[] ToBigEndianBytes(uint value)
        {
            return new byte[]
            {
                (byte)((value >> 24) & 0xFFu),
                (byte)((value >> 16) & 0xFFu),
                (byte)((value >> 8) & 0xFFu),
                (byte)(value & 0xFFu)
            };
        }
    }
}
