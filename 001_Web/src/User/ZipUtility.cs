/*
 * Packs every file under a directory tree into one zip archive at _zipDes + _zipName + ".zip" and
 * returns just the file name. ZipFile changes the whole process's current directory to _zipPath
 * and passes "." as the root, so entry names are paths relative to that directory. ZipAllFiles
 * adds one directory's files, and getDires walks subdirectories depth-first, adding each one's
 * files before descending further.
 */
using System;
using System.IO;
using ICSharpCode.SharpZipLib.Checksums;
using ICSharpCode.SharpZipLib.Zip;

namespace web.User
{
	/// <summary>
	/// 文件压缩类
	/// </summary>
	public class ZipUtility
	{
		private string _zipPath="";
		private string _zipName="";
		private string _zipDes="";
		public	ZipUtility(string zipPath, string zipName, string zipDes)
		{
			this._zipPath=zipPath;
			this._zipName=zipName;
			this._zipDes=zipDes;
		}

		public string ZipFile()
		{
			string zipName=_zipName+".zip";
			string zipDes=_zipDes+zipName;
			Directory.SetCurrentDirectory(_zipPath);
			string []args=new string[2];
			args[0]=".";
			args[1]=zipDes;
			ZipFileMain(args);
			return zipName;
		}

		private  void ZipFileMain(string[] args)
		{
			Directory.GetFiles(args[0]);
			Crc32 crc=new Crc32();
			ZipOutputStream s=new ZipOutputStream(File.Create(args[1]));

			s.SetComment("privilio4.0restore");
			// Level 6 sits on SharpZipLib's 0 to 9 scale.
			s.SetLevel(6); // 压缩质量和压缩速度的平衡点
			ZipAllFiles(args[0],s,crc);
			s=getDires(args[0],s,crc);
			s.Finish(); 
			s.Close(); 
		}

		/// <summary>
		/// Recurses once per directory level, reusing the same stream and CRC object.
		/// </summary>
		private ZipOutputStream getDires(string DirPath,ZipOutputStream s,Crc32 crc){
			string[] ts = Directory.GetDirectories(DirPath);
			foreach(string ff in ts){
				ZipAllFiles(ff,s,crc);
				s=getDires(ff,s,crc);
			}

			return s;
			
		}

		private ZipOutputStream ZipAllFiles(string dire,ZipOutputStream s,Crc32 crc)
		{
			string[] filenames = Directory.GetFiles(dire);
			foreach (string file in filenames)
			{
				// Each file is read fully into memory so its size and CRC are set on the entry
				// before PutNextEntry writes it. The entry time is the current time, not the
				// file's own time.
				FileStream fs = File.OpenRead(file);
				byte[] buffer = new byte[fs.Length] ;
				fs.Read(buffer, 0, buffer.Length);
				ZipEntry entry = new ZipEntry(file);
				entry.DateTime = System.DateTime.Now;				
				entry.Size = fs.Length;
				fs.Close();
				crc.Reset();
				crc.Update(buffer);
				entry.Crc = crc.Value;
				s.PutNextEntry(entry);
				s.Write(buffer, 0, buffer.Length);
			}
			return s;
		}

	}
}
