/*
 * Unit tests for the common helpers: counting a separator and a string's bytes, creating, listing
 * and deleting a file in a fresh temporary folder, and date checks that include a leap day and the
 * empty year.
 */
using System.IO;
using eInfo.common;
using eInfo.file;
using Xunit;

namespace eInfo.Tests
{
	public class CommonTests
	{
		[Fact]
		public void StringCountsOccurrencesAndBytes()
		{
			Assert.Equal(3, StringUtil.GetStringCount("1;2;3;", ";"));
			Assert.Equal(0, StringUtil.GetStringCount("abc", ";"));
			// The expected 6 is 1+1 for the two letters plus 2+2 for the two Chinese characters.
			Assert.Equal(6, StringUtil.GetByteCount("ab中文"));
		}

		[Fact]
		public void FilesAreCreatedListedAndDeleted()
		{
			string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			var mfile = new MFile();
			// GetFile gives null before the folder exists, but an empty result once it exists and
			// is empty.
			Assert.Null(mfile.GetFile(dir));
			mfile.CreateFolder(dir);
			mfile.CreateFile(Path.Combine(dir, "a.txt"));
			Assert.Single(mfile.GetFile(dir));
			Assert.True(mfile.DelFile(Path.Combine(dir, "a.txt")));
			Assert.False(mfile.DelFile(Path.Combine(dir, "a.txt")));
			Assert.Empty(mfile.GetFile(dir));
			Directory.Delete(dir);
		}

		[Fact]
		public void DateUtilAcceptsOnlyRealDatesOrAnEmptyYear()
		{
			Assert.True(DateUtil.ValidDate("2024", "2", "29"));
			Assert.False(DateUtil.ValidDate("2023", "2", "29"));
			Assert.False(DateUtil.ValidDate("2024", "13", "1"));
			Assert.True(DateUtil.ValidDate("", "1", "1"));
			Assert.False(DateUtil.ValidDate("abc", "1", "1"));
		}
	}
}
