/*
 * Integration tests drive a running Web Forms page over HTTP. The Site fixture runs the ./start
 * script on port 18080 and waits until the page answers. Each test-class instance keeps its own
 * cookie-backed HttpClient and the last HTML it received. Post rebuilds a postback from that
 * HTML's hidden inputs, so a page must be fetched first: Upload fetches it when none is held, and
 * Crop then posts the selection. Tests check messages in the returned HTML and files under
 * Upload/Temp and Upload/Foto on disk.
 */
using System.Diagnostics;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace FotoUploadIslemleri.Tests;

// Starts the site with ./start on a port of its own and stops it after the tests.
public sealed class Site : IDisposable
{
    public const string Url = "http://127.0.0.1:18080/Default.aspx";
    public static readonly string Root = FindRoot(AppContext.BaseDirectory);
    public static readonly string Dir = Path.Combine(Root, "src", "FotoUploadIslemleri");
    readonly Process start;

    public Site()
    {
        var info = new ProcessStartInfo(Path.Combine(Root, "start")) { WorkingDirectory = Root };
        info.Environment["PORT"] = "18080";
        start = Process.Start(info)!;
        using var client = new HttpClient();
        // Polls up to 120 times, 500 ms apart, about 60 seconds in all; exceptions thrown while
        // the server is not yet listening are swallowed.
        for (var i = 0; i < 120; i++)
        {
            try { if (client.GetAsync(Url).Result.IsSuccessStatusCode) return; } catch (Exception) { }
            Thread.Sleep(500);
        }
        throw new Exception("the site did not start");
    }

    public void Dispose()
    {
        // Runs kill on the start process id, then waits up to 10 seconds for that process to exit.
        Process.Start("kill", start.Id.ToString())!.WaitForExit();
        start.WaitForExit(10000);
    }

    /// <summary>
    /// Walks from the test output directory up through its parents until one holds a file named
    /// start.
    /// </summary>
    static string FindRoot(string dir) => File.Exists(Path.Combine(dir, "start")) ? dir : FindRoot(Path.GetDirectoryName(dir)!);
}

public class ResimUploadTests : IClassFixture<Site>
{
    /// <summary>
    /// Each instance has its own cookie container, so a new instance acts as a separate session.
    /// </summary>
    readonly HttpClient client = new(new HttpClientHandler { CookieContainer = new CookieContainer() });
    readonly byte[] foto = File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "foto.jpg"));
    readonly byte[] palet = File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "palet.png"));
    /// <summary>
    /// Holds the last received HTML; Post reads hidden fields from it and replaces it with the
    /// response.
    /// </summary>
    string page = "";

    static string Foto => Path.Combine(Site.Dir, "Upload", "Foto");
    static string Temp => Path.Combine(Site.Dir, "Upload", "Temp");
    /// <summary>
    /// Captures the 32-hex-digit name and extension from the crop image's src; gives an empty
    /// string when the page shows no crop image.
    /// </summary>
    string TempName => Regex.Match(page, "<img id=\"ResimUpload1_imgCrop\" src=\"Upload/Temp/([0-9a-f]{32}\\.[a-z]+)\"").Groups[1].Value;

    // Posts the form back as the browser does: its hidden fields, the given fields and the file, if any.
    string Post(Dictionary<string, string> fields, string? fileName = null, byte[]? file = null)
    {
        var form = new MultipartFormDataContent();
        // Hidden fields are copied with HTML-decoded values unless the caller supplies the same
        // name, e.g. __EVENTTARGET.
        foreach (Match input in Regex.Matches(page, "<input type=\"hidden\"[^>]*>"))
        {
            var name = Regex.Match(input.Value, "name=\"([^\"]*)\"").Groups[1].Value;
            if (!fields.ContainsKey(name))
                form.Add(new StringContent(WebUtility.HtmlDecode(Regex.Match(input.Value, "value=\"([^\"]*)\"").Groups[1].Value)), name);
        }
        foreach (var field in fields)
            form.Add(new StringContent(field.Value), field.Key);
        if (fileName != null)
            form.Add(new ByteArrayContent(file!), "ResimUpload1$fUpload", fileName);
        return page = client.PostAsync(Site.Url, form).Result.Content.ReadAsStringAsync().Result;
    }

    string Upload(string fileName, byte[] file)
    {
        if (page == "")
            page = client.GetStringAsync(Site.Url).Result;
        return Post(new() { ["ResimUpload1$btnYukle"] = "Yükle" }, fileName, file);
    }

    string Crop(int x, int y, int w, int h) => Post(new()
    {
        ["ResimUpload1$X"] = x.ToString(), ["ResimUpload1$Y"] = y.ToString(),
        ["ResimUpload1$W"] = w.ToString(), ["ResimUpload1$H"] = h.ToString(),
        ["ResimUpload1$btnKes"] = "Kes",
    });

    // Width and height from a JPEG's start-of-frame segment.
    static (int, int) JpegSize(byte[] jpeg)
    {
        // Starts after the two-byte start marker. Each segment's big-endian length at i+2..i+3
        // counts the length bytes themselves, so a length of 16 at i=2 moves to i=20. SOF0 to SOF3
        // store height at i+5 and width at i+7.
        for (var i = 2; ; i += 2 + (jpeg[i + 2] << 8 | jpeg[i + 3]))
            if (jpeg[i + 1] is >= 0xC0 and <= 0xC3)
                return (jpeg[i + 7] << 8 | jpeg[i + 8], jpeg[i + 5] << 8 | jpeg[i + 6]);
    }

    [Fact]
    public void UploadShowsCropPanelForJpgAndRefusesOtherTypes()
    {
        Assert.Contains("Resim dosyanız JPG yada PNG uzantılı olabilir !", Upload("belge.txt", "metin"u8.ToArray()));
        Assert.False(File.Exists(Path.Combine(Temp, "belge.txt")));
        Assert.DoesNotContain("id=\"ResimUpload1_imgCrop\"", page);

        // With Temp renamed the upload cannot be saved, so the error message appears; finally
        // restores the directory.
        Directory.Move(Temp, Temp + ".x");
        try { Assert.Contains("Resim dosyanız yüklenemedi !", Upload("yukle.jpg", foto)); }
        finally { Directory.Move(Temp + ".x", Temp); }
        // The error page must not reveal the site's directory path.
        Assert.DoesNotContain(Site.Dir, page);

        Upload("yukle.jpg", foto);
        Assert.Contains("Resim üzerinde seçim yaparak istediğiniz bölgeyi kırpın lütfen...", page);
        Assert.Equal(foto, File.ReadAllBytes(Path.Combine(Temp, TempName)));
    }

    [Fact]
    public void CropSavesSelectedRegionAsJpegAndDeletesTempFile()
    {
        // A second session uploads first; its crop at the end shows its temp file survives this
        // session's crop.
        var other = new ResimUploadTests();
        other.Upload("kirp.jpg", foto);
        var before = Directory.GetFiles(Foto);
        Upload("kirp.jpg", foto);
        var temp = TempName;
        Crop(10, 20, 120, 70);

        // Exactly one new file must appear in Foto.
        var cropped = Assert.Single(Directory.GetFiles(Foto).Except(before));
        Assert.Equal((120, 70), JpegSize(File.ReadAllBytes(cropped)));
        Assert.Contains("<img id=\"ResimUpload1_imgCropped\" src=\"Upload/Foto/" + Path.GetFileName(cropped) + "\"", page);
        Assert.Contains("Resim boyutlandırıldı ve yüklendi...", page);
        Assert.False(File.Exists(Path.Combine(Temp, temp)));
        Assert.Contains("Resim boyutlandırıldı ve yüklendi...", other.Crop(0, 0, 30, 30));
    }

    [Fact]
    public void CropWithoutSelectionOrSessionShowsPageAgain()
    {
        Upload("secimsiz.jpg", foto);
        var temp = TempName;
        // Pressing Kes with no coordinates keeps the same temp image on the page.
        Post(new() { ["ResimUpload1$btnKes"] = "Kes" });
        Assert.Equal(temp, TempName);
        Crop(0, 0, 0, 0);
        Assert.Equal(temp, TempName);
        Assert.DoesNotContain("id=\"ResimUpload1_imgCropped\"", page);

        // A fresh instance has no cookies, so its session knows no upload even though the hidden
        // fields are copied.
        var expired = new ResimUploadTests { page = page };
        Assert.Contains("Resim dosyanız bulunamadı, lütfen yeniden yükleyin !", expired.Crop(0, 0, 50, 40));
        Assert.Contains("id=\"ResimUpload1_fUpload\"", expired.page);
    }

    [Fact]
    public void YeniResimLetsSecondPhotoBeUploadedAndCropped()
    {
        // The GIF name is refused before the JPG upload goes through.
        Upload("belge.gif", foto);
        Upload("birinci.jpg", foto);
        Crop(0, 0, 50, 40);
        // Setting __EVENTTARGET posts back as the link button would.
        Post(new() { ["__EVENTTARGET"] = "ResimUpload1$lbtnYeniResim" });
        Assert.Contains("id=\"ResimUpload1_fUpload\"", page);
        Assert.Contains("<span id=\"ResimUpload1_lblHata\" style=\"color:Red;\"></span>", page);
        Assert.DoesNotContain("Resim boyutlandırıldı ve yüklendi...", page);

        var before = Directory.GetFiles(Foto);
        // A PNG upload still yields a JPEG in Foto, which JpegSize reads.
        Upload("ikinci.png", palet);
        Assert.NotEqual("", TempName);
        Assert.Contains("id=\"ResimUpload1_btnKes\"", page);
        Assert.DoesNotContain("id=\"ResimUpload1_imgCropped\"", page);
        Crop(5, 5, 60, 30);
        Assert.Equal((60, 30), JpegSize(File.ReadAllBytes(Assert.Single(Directory.GetFiles(Foto).Except(before)))));
    }
}
