/*
 * Thin wrappers over System.IO that check for, create and delete files and folders, and list a
 * folder's files. Each one checks for existence first. So creating something that already exists
 * does nothing, and deleting or listing something missing returns false or null instead of
 * throwing.
 */
using System;
using System.IO;

namespace eInfo.file 
{ 
	// 摘要说明： 
	// 该类用于文件的操作：如文件创建，删除，查询，判断文件夹，文件是否存在等 
	/// <summary> 
	/// MFile 的摘要说明。 
	/// </summary> 
	public class MFile 
	{ 
		public MFile() 
		{} 
		// 函数名：CheckDir 
		// 参数：FolderPath（string）类型 
		// 功能说明：该方法用于检查文件夹路径FolderPath 是否存在 ，成功返回true ,失败返回false 
		public bool CheckDir(string FolderPath) 
		{ 
			DirectoryInfo di=new DirectoryInfo(FolderPath); 
			if(di.Exists) 
				return true; 
			else 
				return false; 
		} 
		// 函数名：CreateFile 
		// 参数：FileName（string）类型 
		// 功能说明：该方法用于建立路径为FileName的文件 
		public void CreateFile(string FileName) 
		{ 
			// 如果文件不存在，则建立新文件 
			if (!File.Exists(FileName)) 
			{ 
				// File.Create returns an open stream; closing it at once releases the handle so
				// the new empty file is not left locked.
				FileStream f=File.Create(FileName); 
				f.Close(); 
			} 
		} 
		// 函数名：DelFile 
		// 参数：FileName（string）类型 
		// 功能说明：该方法用于删除文件路径为FileName的文件 ，成功返回Ture ,失败返回False 
		public bool DelFile(string FileName) 
		{ 
			FileInfo fi=new FileInfo(FileName); 
			if(!fi.Exists) 
			{ 
				return false; 
			} 
			fi.Delete(); 
			return true; 
		} 
		
		// 函数名：GetFile 
		// 参数：SourceDir（string）类型 
		// 功能说明：该方法用于获取文件路径为SourceDir下的所有文件，获取失败，返回空对象 
		public FileInfo[] GetFile(string SourceDir) 
		{ 
			//设定目录变量 
			DirectoryInfo di=new DirectoryInfo(SourceDir); 
			//如果没有此目录，则退出 
			if(!di.Exists) 
			{ 
				// Callers must test for null here, which differs from the empty array returned for
				// an existing but empty folder.
				return null; 
			} 
			FileInfo [] fi=di.GetFiles(); 
			return fi; 
		} 
		public void CreateFolder(string foldername) 
		{ 
			if(!Directory.Exists(foldername)) 
				Directory.CreateDirectory(foldername); 
		} 
	} 
} 
