/*
 * Extracts every file entry under assets/ in the package at Application.dataPath into
 * persistentDataPath with that prefix dropped, e.g. assets/a/b.dat to persistentDataPath/a/b.dat,
 * overwriting existing files.
 */
using UnityEngine;
using System.IO;
using System.IO.Compression;

public class JarUnzipper : MonoBehaviour {

	///把安装包 assets/ 下的追踪器文件解压到 persistentDataPath
	public void Unzip()
	{
		using (ZipArchive package = ZipFile.OpenRead(Application.dataPath))
		{
			foreach (ZipArchiveEntry entry in package.Entries)
			{
				if (entry.FullName.StartsWith("assets/") && entry.Name != string.Empty)
				{
					string target = Path.Combine(Application.persistentDataPath, entry.FullName.Substring("assets/".Length));
					Directory.CreateDirectory(Path.GetDirectoryName(target));
					entry.ExtractToFile(target, true);
				}
			}
		}
	}
}
