using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Text;

namespace web
{
    /// <summary>
    /// 拼装 multipart/form-data 请求体并上传（文件同步到网盘用）
    /// </summary>
    public class CreateBytes
    {
        /// <summary>
        /// Ticks in lowercase hex after ten dashes. Each instance has its own boundary, so parts
        /// made by one instance must be joined and uploaded by that same instance.
        /// </summary>
        private string boundary = "----------" + DateTime.Now.Ticks.ToString("x");
        private Encoding encoding = Encoding.UTF8;

        /// <summary>
        /// 普通表单项
        /// </summary>
        public byte[] CreateFieldData(string fieldName, string fieldValue)
        {
            return encoding.GetBytes("--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + fieldName + "\"\r\n\r\n" + fieldValue + "\r\n");
        }

        /// <summary>
        /// 文件表单项
        /// </summary>
        public byte[] CreateFieldData(string fieldName, string filename, string contentType, byte[] fileBytes)
        {
            byte[] head = encoding.GetBytes("--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + fieldName + "\"; filename=\"" + Path.GetFileName(filename) + "\"\r\nContent-Type: " + contentType + "\r\n\r\n");
            MemoryStream ms = new MemoryStream();
            ms.Write(head, 0, head.Length);
            ms.Write(fileBytes, 0, fileBytes.Length);
            // The CRLF closes the part before the next boundary line. The count of 2 holds because
            // UTF-8 encodes "\r\n" as two bytes.
            ms.Write(encoding.GetBytes("\r\n"), 0, 2);
            return ms.ToArray();
        }

        /// <summary>
        /// 连接各表单项，加上结束分隔行
        /// </summary>
        public byte[] JoinBytes(ArrayList byteArrays)
        {
            MemoryStream ms = new MemoryStream();
            foreach (byte[] bytes in byteArrays)
            {
                ms.Write(bytes, 0, bytes.Length);
            }
            // The closing delimiter adds "--" after the boundary and must follow every part.
            byte[] end = encoding.GetBytes("--" + boundary + "--\r\n");
            ms.Write(end, 0, end.Length);
            return ms.ToArray();
        }

        /// <summary>
        /// 上传，responseBytes 为服务器的回应
        /// </summary>
        public void UploadData(string uploadUrl, byte[] bytes, out byte[] responseBytes)
        {
            WebClient webClient = new WebClient();
            // This boundary must match the one written into the parts.
            webClient.Headers.Add("Content-Type", "multipart/form-data; boundary=" + boundary);
            responseBytes = webClient.UploadData(uploadUrl, bytes);
        }
    }
}
