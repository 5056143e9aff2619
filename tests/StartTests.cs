/*
 * Loads the Currio assembly's embedded index.html resource and checks that it reads back as an
 * HTML page titled Currio.
 */
using System.IO;
using System.Reflection;
using Xunit;

namespace Currio.Tests;

public class StartTests
{
    [Fact]
    public void ExeCarriesTheAppPageUnderTheNameMainWindowReads()
    {
        // GetManifestResourceStream returns null when no resource has this exact name, so the next
        // assertion catches a renamed or missing page.
        using var s = Assembly.Load("Currio").GetManifestResourceStream("Currio.app.index.html");
        Assert.NotNull(s);
        var page = new StreamReader(s).ReadToEnd();
        Assert.StartsWith("<!DOCTYPE html>", page);
        Assert.Contains("<title>Currio</title>", page);
    }
}
