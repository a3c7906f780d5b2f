/*
 * Wraps file operations so that failures become return values instead of exceptions: delete and
 * move, UTF-8 text load and save, and raw byte load and save. The save methods create the target
 * directory first. Read and write failures are written to the Unity log, while a missing file on
 * load just returns false.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions; // Needed for Regex
using UnityEngine;

namespace Utils {
#region FileUtil
public class FileUtil {
	public static void DeleteFile(string path) {
		try {
			// Any failure is silently ignored, and the caller gets no indication of it.
			File.Delete(path);
		} catch (Exception) {
			return;
		}
	}	

	public static bool MoveFile(string sourcePath, string destPath) {
		try {
			File.Move(sourcePath, destPath);
		} catch (Exception) {
			return false;
		}
		return true;
	}	
	
	public static bool LoadString(string path, out string data) {
		bool res = false;
		data = null;
		FileInfo fileInfo = new FileInfo(path);	
		// A missing file returns false without logging, and data is left null.
		if (fileInfo.Exists) {
			try {
				using (FileStream fileStream = File.Open(path, FileMode.Open, 
				                                         FileAccess.Read)) {				
					using (StreamReader reader = new StreamReader(fileStream, Encoding.UTF8)) {
						data = reader.ReadToEnd();
						res = true;
					}
				} 
			} catch (Exception) {
				Debug.LogError(string.Format("Load file '{0}' failed!", path));
				res = false;
			}
		}
		return res;
	}
	
	public static bool SaveString(string path, string data) {
		bool res = false;
		try {
			string directory = Path.GetDirectoryName(path);
			if (!Directory.Exists(directory))
				Directory.CreateDirectory(directory);
			// FileMode.Create truncates an existing file, and Encoding.UTF8 makes the writer emit
			// a byte-order mark at the start.
			using (FileStream fileStream = File.Open(path, FileMode.Create, FileAccess.ReadWrite)) {
				using (StreamWriter writer = new StreamWriter(fileStream, Encoding.UTF8)) {
					// A null data string throws here, and the catch turns that into a logged
					// failure and false.
					writer.Write(data.ToCharArray());
					res = true;
				}
			}
		} catch (Exception) {
			Debug.LogError(string.Format("Save file '{0}' failed!", path));
			res = false;
		}
		
		return res;
	}
	
	public static bool LoadBin(string path, out byte[] bytes) {
		bool res = false;
		bytes = null;
		FileInfo fileInfo = new FileInfo(path);	
		if (fileInfo.Exists) {
			try {
				// Reads the whole file into memory in one call.
				bytes = File.ReadAllBytes(path);
				res = true;
			} catch (Exception) {
				Debug.LogError(string.Format("Load file '{0}' failed!", path));
				res = false;
			}
		}
		return res;
	}
	
	public static bool SaveBin(string path, byte[] bytes) {
		bool res = false;
		try {
			string directory = Path.GetDirectoryName(path);
			if (!Directory.Exists(directory))
				Directory.CreateDirectory(directory);
            // WriteAllBytes replaces any existing contents of the file.
            File.WriteAllBytes(path, bytes);
            res = true;
		} catch (Exception) {
			Debug.LogError(string.Format("Save file '{0}' failed!", path));
			res = false;
		}
		
		return res;
	}
}
#endregion
}
