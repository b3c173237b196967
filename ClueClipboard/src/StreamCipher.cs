/// <summary>
/// Changes data in place and returns that same array. Each byte is XORed with key[1], a running
/// value and one byte of a 16-bit word from a linear congruential step. The step is seeded from key
/// bytes 0 and 2 and the data length, and runs once per two bytes. The running value starts from
/// the length and key[1], then becomes each input byte. The key needs at least three bytes.
/// </summary>
internal static class StreamCipher
{
    public static byte[] ApplyKeystream(byte[] key, byte[] data)
    {
        byte Previous = key[1];
        int len = data.Length;
        byte ExOr = (byte)((len + 11) ^ (Previous + 7));

        uint CurrSrc = (uint)(key[0] | (key[2] << 8)) + ((uint)ExOr << 3);

        ushort CurrKeyWord = 0;
        for (int i = 0; i < len; i++)
        {
            if ((i & 1) == 0)
            {
                CurrSrc = CurrSrc * 214013u + 2531011u;
                CurrKeyWord = (ushort)(CurrSrc >> 16);
            }
            byte ByteExOr = (byte)CurrKeyWord;
            CurrKeyWord >>= 8;
            byte CurByte = data[i];
            data[i] = (byte)(CurByte ^ Previous ^ (ExOr + 3) ^ ByteExOr);
            ExOr = CurByte;
        }
        return data;
    }
}
