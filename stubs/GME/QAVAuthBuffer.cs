// Stand-in for the Tencent GME voice SDK (GME namespace): the auth buffer that Init, EnterRoom and
// ApplyPTTAuthbuffer take.
namespace GME
{
    using System;
    using System.Security.Cryptography;
    using System.Text;

    /// <summary>
    /// Builds the signed ticket that names who may use the voice service and, for realtime voice,
    /// which room.
    /// </summary>
    public static class QAVAuthBuffer
    {
        /// <summary>
        /// Returns "appId|roomId|userId" followed by its HMAC-SHA256 under key; roomId is null for
        /// voice messages.
        /// </summary>
        public static byte[] GenAuthBuffer(int appId, string roomId, string userId, string key)
        {
            if (string.IsNullOrEmpty(userId) || string.IsNullOrEmpty(key))
            {
                return null;
            }
            byte[] body = Encoding.UTF8.GetBytes(appId + "|" + roomId + "|" + userId);
            byte[] mac = HMACSHA256.HashData(Encoding.UTF8.GetBytes(key), body);
            byte[] buffer = new byte[body.Length + mac.Length];
            Buffer.BlockCopy(body, 0, buffer, 0, body.Length);
            Buffer.BlockCopy(mac, 0, buffer, body.Length, mac.Length);
            return buffer;
        }

        /// <summary>
        /// The room an auth buffer names, or null when the buffer is too short to hold one.
        /// </summary>
        internal static string RoomOf(byte[] buffer)
        {
            if (buffer == null || buffer.Length <= 32)
            {
                return null;
            }
            string[] parts = Encoding.UTF8.GetString(buffer, 0, buffer.Length - 32).Split('|');
            return parts.Length == 3 ? parts[1] : null;
        }
    }
}
