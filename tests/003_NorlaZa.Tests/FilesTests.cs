/*
 * Tests the Files helpers against a real folder tree. Each test instance gets its own new temp
 * folder, builds files and folders in it with Files or System.IO, and checks the result with the
 * other side. xUnit makes a new instance for every test and then calls Dispose, which deletes the
 * folder and its contents recursively. The find getters take only an index, so they read what the
 * last Find call stored, and each test runs its Find call before the getters.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace NorlaZa.Tests
{
	public class FilesTests : IDisposable
	{
		/// <summary>
		/// The Guid in "N" format is 32 hex digits with no dashes, so every instance gets its own
		/// folder. FullName makes the path absolute, so At() results can be compared with the paths
		/// the helpers return.
		/// </summary>
		private readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "norlaza-" + Guid.NewGuid().ToString("N"))).FullName;

		public void Dispose() => Directory.Delete(dir, true);

		/// <summary>
		/// Puts the test folder before the parts, so At("src", "a.txt") gives dir\src\a.txt. The
		/// Concat is there because Path.Combine takes a single array.
		/// </summary>
		private string At(params string[] parts) => Path.Combine(new[] { dir }.Concat(parts).ToArray());

		[Fact]
		public void CopyCreateAndDelete_WorkOnTheTree()
		{
			Files.CreateFolder(At("src", "sub"));
			File.WriteAllText(At("src", "a.txt"), "a");
			File.WriteAllText(At("src", "sub", "b.txt"), "b");

			Files.CopyDir(At("src"), At("dst"));
			Assert.Equal("b", File.ReadAllText(At("dst", "sub", "b.txt")));
			Files.CopyFile(At("src", "sub", "b.txt"), At("dst", "a.txt"));
			Assert.Equal("b", File.ReadAllText(At("dst", "a.txt")));

			// DeleteAllFiles only removes files that sit directly in the folder: dst\a.txt goes
			// and dst\sub\b.txt stays, as the next two asserts check.
			Files.DeleteAllFiles(At("dst"));
			Assert.False(File.Exists(At("dst", "a.txt")));
			Assert.True(File.Exists(At("dst", "sub", "b.txt")));
			Files.DeleteFile(At("dst", "sub", "b.txt"));
			Assert.False(File.Exists(At("dst", "sub", "b.txt")));

			// FolderExists returns an int, 1 or 0, not a bool.
			Assert.Equal(1, Files.FolderExists(At("dst")));
			Files.DeleteFolder(At("dst"));
			Assert.Equal(0, Files.FolderExists(At("dst")));
		}

		[Fact]
		public void FindFilesAndFolders_HaveOneBasedGetters_AndArraysSizedToTheCount()
		{
			Files.CreateFolder(At("x1", "deep"));
			Files.CreateFolder(At("x2"));
			File.WriteAllText(At("x1", "deep", "f.txt"), "");
			File.WriteAllText(At("g.csv"), "");

			// An empty pattern matches every file in every subfolder: f.txt two levels down plus
			// g.csv gives 2. The "*.txt" call on the next line replaces those results with f.txt
			// alone.
			Assert.Equal(2, Files.FindFilesInFolders(dir, ""));
			Assert.Equal(1, Files.FindFilesInFolders(dir, "*.txt"));
			// The getter is one-based. Index 1 is the only match, and both 0 and 2 (past the count
			// of 1) return "" rather than throwing.
			Assert.Equal(new[] { "", At("x1", "deep", "f.txt"), "" }, new[] { 0, 1, 2 }.Select(Files.GetFindFilesFileName));
			// The return value is the array's length, not the match count: one match into a
			// two-slot array gives 2. An empty array throws.
			Assert.Equal(2, Files.GetFindFilesFileNames(new string[2]));
			Assert.Throws<IndexOutOfRangeException>(() => Files.GetFindFilesFileNames(new string[0]));

			// The count is 2, so only x1 and x2 are counted and x1\deep is not; the search doesn't
			// look inside subfolders. A null pattern is accepted.
			Assert.Equal(2, Files.FindFoldersInFolder(dir, null));
			// The tests don't assume any order for folder results, so they are sorted before the
			// comparison.
			Assert.Equal(new[] { At("x1"), At("x2") }, new[] { 1, 2 }.Select(Files.GetFindFoldersFolderName).OrderBy(f => f));
			Assert.Equal("", Files.GetFindFoldersFolderName(3));
			// Three slots for two folders: the call returns 3, and the slot past the count stays
			// null.
			string[] folders = new string[3];
			Assert.Equal(3, Files.GetFindFoldersFolderNames(folders));
			Assert.Null(folders[2]);
		}

		[Fact]
		public void TextHelpers_WriteAppendAndRead()
		{
			string file = At("t.txt");
			Assert.Equal("", Files.ReadAllTextFromFile(file));
			Assert.Equal("", Files.TxtReadLine(file));

			Files.WriteAllTextToFile(file, "one\r\n");
			Files.AppendAllTextToFile(file, "two");
			Assert.Equal("one\r\ntwo", Files.ReadAllTextFromFile(file));
			Assert.Equal("one", Files.TxtReadLine(file));
		}

		[Fact]
		public void PathHelpers_SplitThePath()
		{
			string path = At("d", "name.ext");
			Assert.Equal(At("d"), Files.GetDirectoryName(path));
			Assert.Equal("name.ext", Files.GetFileName(path));
			Assert.Equal("name", Files.GetFileNameWithoutExtension(path));
			Assert.Equal(".ext", Files.GetExtension(path));
			Assert.Equal(At("d", "name"), Files.GetFullPathWithoutExtension(path));
		}
	}
}
