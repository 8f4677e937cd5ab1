using System;

namespace LanveTra
{
    /// <summary>
    /// Per its own docs, Open comes before any write or read, and Close ends the connection.
    /// </summary>
    public interface ICommunication
    {
        /// <summary>Opens the connection.
        /// 開啟連接埠。</summary>
        void Open();
        /// <summary>Closes the connection.
        /// 關閉連接埠。</summary>
        void Close();

        #region Write Data (將data 寫到Port 中)+ Read data(讀Port 中的值，回傳data)

        /// <summary>Writes a byte array to the port.
        /// 將位元組陣列寫入至連接埠。</summary>
        void WriteBytes(byte[] data);
        /// <summary>
        /// offset is the first index sent and length the count. For example, offset 2 and length 3
        /// sends data[2], data[3] and data[4].
        /// </summary>
        void WriteBytes(byte[] data, int offset, int length);
        void WriteString(string data);

        /* The WriteBytes method allows a larger array to be passed in and select a segment to write to the port.
         * The two allow you to specify an offset into the buffer named offset, and how many bytes to write named length.
         * Although these methods do provide more advanced features, 
          you may prefer to use the WriteString method which transmits a String beginning with its first character.
        */

        /* WriteBytes 方法允許傳入較大的陣列並選擇一個要寫入連接埠的部分。
         * 這兩個參數允許你指定資料在緩衝區裡名為 offset 的索引（開始寫入的位置），以及要寫入的位元組數length。
         * 雖然這些方法提供了更進階的功能，
           但如果你想要寫入一個字串 (string)，通常會使用 WriteString 方法，它從字串的第一個字元開始傳輸。*/
        #endregion

        #region Read data

        string ReadString();
        /// <summary>
        /// The interface fixes no length for the returned array.
        /// </summary>
        byte[] ReadBytes();//read out byte

        #endregion

        /// <summary>
        /// The interface does not say which direction's buffer is cleared.
        /// </summary>
        void Clear_Buffer();//Clear the internal buffer's data

    }
}
