// Stand-in for MQCN.Web.Help.UpLoadFile: checks an uploaded file and keeps its bytes; writes
// stored bytes to a file under the web root and gives its URL.
using System;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.UI.HtmlControls;

namespace MQCN.Web.Help
{
	public class UpLoadFile
	{
		private string folder;
		private string fileName;
		private long fileSize;
		private byte[] fileBuffer;
		private string savedName;

		public UpLoadFile()
		{
		}

		// folder is app-relative, e.g. @"\UpLoadDB\UpLoadFile\".
		public UpLoadFile(string folder, string fileName, long fileSize, byte[] fileBuffer)
		{
			this.folder = folder;
			this.fileName = fileName;
			this.fileSize = fileSize;
			this.fileBuffer = fileBuffer;
		}

		public string FileName { get { return fileName; } }
		public long FileSize { get { return fileSize; } }
		public byte[] FileBuffer { get { return fileBuffer; } }

		// "" when the posted file exists, its extension is in allowedExtensions ("<.jpg><.gif>")
		// and it is at most maxSizeKb KB; otherwise the reason.
		public string UpFile(HtmlInputFile inputFile, string allowedExtensions, int maxSizeKb)
		{
			HttpPostedFile posted = inputFile == null ? null : inputFile.PostedFile;
			if (posted == null || posted.ContentLength == 0 || string.IsNullOrEmpty(posted.FileName)) return "没有上传文件！";
			string name = posted.FileName.Substring(posted.FileName.LastIndexOfAny(new char[] { '\\', '/' }) + 1);
			string ext = Path.GetExtension(name).ToLowerInvariant();
			if (ext.Length == 0 || allowedExtensions.ToLowerInvariant().IndexOf("<" + ext + ">", StringComparison.Ordinal) < 0)
				return "不允许上传该类型的文件！";
			if (posted.ContentLength > maxSizeKb * 1024L) return "上传的文件不能超过" + maxSizeKb + "K！";
			byte[] buffer = new byte[posted.ContentLength];
			posted.InputStream.Position = 0;
			int read = 0, n;
			while (read < buffer.Length && (n = posted.InputStream.Read(buffer, read, buffer.Length - read)) > 0) read += n;
			fileName = name;
			fileSize = buffer.Length;
			fileBuffer = buffer;
			return "";
		}

		private string VirtualFolder
		{
			get { return "~/" + folder.Replace('\\', '/').Trim('/') + "/"; }
		}

		// Writes the bytes under a new unique name and keeps only the newest keepCount files there.
		public void WriteFileToServerHDD(int keepCount)
		{
			DirectoryInfo dir = Directory.CreateDirectory(HttpContext.Current.Server.MapPath(VirtualFolder));
			string ext = Path.GetExtension(fileName ?? "");
			savedName = Guid.NewGuid().ToString("N") + (ext.Skip(1).All(char.IsLetterOrDigit) ? ext : "");
			File.WriteAllBytes(Path.Combine(dir.FullName, savedName), fileBuffer ?? new byte[0]);
			foreach (FileInfo old in dir.GetFiles().OrderByDescending(f => f.LastWriteTimeUtc).Skip(Math.Max(keepCount, 1)))
			{
				try { old.Delete(); } catch (IOException) { }
			}
		}

		public string GetDownFileURL()
		{
			return VirtualPathUtility.ToAbsolute(VirtualFolder + savedName);
		}
	}
}
