/*
 * Checks the library helpers by their outputs: paging items and link lists, the GIF code image,
 * Upload's naming, limits and deletion, the file name and size helpers, distinct random arrays and
 * the assembly attribute reader.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Web;
using PELDELIO.WEB.Library;
using Xunit;

[assembly: AssemblyTitle("")]
[assembly: Guid("5a8c4e1d-2b3f-4a6e-9c7d-0e1f2a3b4c5d")]

/// <summary>
/// A fake upload holding size zero bytes; SaveAs writes them out, so each saved file has a known
/// length.
/// </summary>
public class testPostedFile : HttpPostedFileBase
{
    string name;
    byte[] data;
    public testPostedFile(string name, int size) { this.name = name; data = new byte[size]; }
    public override string FileName { get { return name; } }
    public override int ContentLength { get { return data.Length; } }
    public override void SaveAs(string filename) { File.WriteAllBytes(filename, data); }
}

public class helperTests
{
    static string text(object pageInfo)
    {
        // Link entries render as text:page and the others in parentheses, such as the current page
        // (10).
        return string.Join(" ", ((List<paging.pageNumStyle>)pageInfo).Select(p => p.isLink ? p.linkText + ":" + p.pageNum : "(" + p.linkText + ")"));
    }

    [Fact]
    public void pagingGivesThePageAndItsLinks()
    {
        object info;
        var items = Enumerable.Range(1, 400).Select(i => i.ToString()).ToList();
        // With the default of 20 per page, page 10 of 400 items starts at (10-1)*20+1 = 181 and
        // ends at 200; these are the 1st and 20th items returned.
        Assert.Equal(new[] { "181", "200" }, new paging().content(items, out info, 10).Where((d, i) => i == 0 || i == 19));
        // There are 20 pages in all: the list shows the first three, two on either side of the
        // current page, and the last three, with ... for each gap.
        Assert.Equal("< 上一页:9 1:1 2:2 3:3 (...) 8:8 9:9 (10) 11:11 12:12 (...) 18:18 19:19 20:20 下一页 >:11", text(info));

        var p = new paging { pageSize = 3 };
        // 7 items at 3 per page give 3 pages; page 0 falls back to page 1, and page 9 falls back
        // to page 3, which holds only "7".
        Assert.Equal(new[] { "1", "2", "3" }, p.content(items.Take(7), out info, 0));
        Assert.Equal("(< 上一页) (1) 2:2 3:3 下一页 >:2", text(info));
        Assert.Equal(new[] { "7" }, p.content(items.Take(7), out info, 9));
        Assert.Equal("< 上一页:2 1:1 2:2 (3) (下一页 >)", text(info));

        // A null source yields no items and a single page of links.
        Assert.Empty(p.content<string>(null, out info));
        Assert.Equal("(< 上一页) (1) (下一页 >)", text(info));
        Assert.Empty(p.content(new string[0], out info));
        Assert.Equal(1, p.itemCount);
    }

    [Fact]
    public void pictureCodeGivesAGifAndItsCode()
    {
        string code;
        var stream = new pictureCode("ab").get(out code, 7);
        var head = new byte[4];
        stream.Read(head, 0, 4);
        Assert.Equal("GIF8", System.Text.Encoding.ASCII.GetString(head));
        Assert.Matches("^[ab]{7}$", code);
    }

    [Fact]
    public void uploadSavesAndDeletes()
    {
        var up = new Upload { rootDirectory = "uploads/" };
        var path = up.save(new testPostedFile("/tmp/Photo.JPG", 3000));
        Assert.Matches(@"^uploads/\d{14}_[0-9a-f]{4}\.jpg$", path);
        // Upload.getFileSize reports the 3000 bytes as 3, while file.getFileSize in fileHelpers
        // reports plain bytes.
        Assert.Equal(3, Upload.getFileSize(path));
        Assert.True(Upload.del(path));
        Assert.False(File.Exists(AppDomain.CurrentDomain.BaseDirectory + path));

        up.isRename = false;
        // Without renaming, the client's file name is kept but lowercased.
        Assert.Equal("uploads/photo.jpg", up.save(new testPostedFile("Photo.JPG", 1)));
        Upload.del("uploads/photo.jpg");
    }

    [Fact]
    public void uploadRefuses()
    {
        var up = new Upload { fileMaxSize = 10, fileExts = ".exe|.bat" };
        Assert.Equal("文件大小错误！", Assert.Throws<Exception>(() => up.save(null)).Message);
        Assert.Equal("文件大小错误！", Assert.Throws<Exception>(() => up.save(new testPostedFile("a.txt", 0))).Message);
        // With fileMaxSize 10, a 10-byte file passes the size check (as in the .EXE case) but 11
        // bytes are refused; extensions match regardless of case.
        Assert.Equal("文件过大！", Assert.Throws<Exception>(() => up.save(new testPostedFile("a.txt", 11))).Message);
        Assert.Equal("该类型文件禁止上传！", Assert.Throws<Exception>(() => up.save(new testPostedFile("a.EXE", 10))).Message);
        Assert.Equal("该类型文件禁止上传！", Assert.Throws<Exception>(() => new Upload().save(new testPostedFile("a.aspx", 1))).Message);
    }

    [Fact]
    public void fileHelpers()
    {
        Assert.Matches(@"^\d{17}-[0-9a-f]{8}$", file.createFileName());
        var full = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sub", "f.txt");
        Directory.CreateDirectory(Path.GetDirectoryName(full));
        File.WriteAllText(full, "12345");
        Assert.Equal(5, file.getFileSize(full));
        // A ~/ path resolves against the application base directory.
        Assert.True(file.delete("~/sub/f.txt"));
        Assert.False(File.Exists(full));
        Assert.Equal(0, file.getFileSize(full));
        Assert.False(file.delete(" "));
    }

    [Fact]
    public void randomArrayIsDistinctInsideTheRange()
    {
        // Five distinct values drawn from 5..9 can only be all of them.
        Assert.Equal(new[] { 5, 6, 7, 8, 9 }, fun.GetRandomArray(5, 5, 9).OrderBy(d => d));
    }

    [Fact]
    public void assemblyInfo()
    {
        var info = new AssemblyInfo(typeof(helperTests).Assembly);
        // AssemblyTitle is empty in this assembly, yet a non-empty title is expected, so title
        // does not simply echo that attribute.
        Assert.Equal("PELDELIO.WEB.Library.Tests", info.title);
        Assert.Equal(new Dictionary<string, string> {
            { "标题", "PELDELIO.WEB.Library.Tests" }, { "版本", "1.2.3.4" }, { "描述", "测试" },
            { "产品", "产品名" }, { "版权", "(c) 2026" }, { "公司", "公司名" }, { "GUID", "5a8c4e1d-2b3f-4a6e-9c7d-0e1f2a3b4c5d" }
        }, info.content());
        Assert.Equal("产品名", info.content("产品"));
        Assert.Null(info.content("无"));
    }
}
