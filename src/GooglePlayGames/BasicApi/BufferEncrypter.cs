namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Client defined encryption algorithm
    /// THIS IS OPTIONAL, IT MUST BE DEFINED BEFORE CALLING AUTHENTICATE IF IT IS DEFINED
    ///
    /// This method will be passed a buffer of bytes, and a bool that tells you if you should encrypt
    /// or decrypt the bytes.
    /// </summary>
    /// <param name='encrypt'>
    /// When <c>true</c> I should encrypt, otherwise decrypt.
    /// </param>
    /// <param name='data'>
    /// The bytes to be processed
    /// </param>
    public delegate byte[] BufferEncrypter(bool encrypt, byte[] data);
}
