/*
 * Checks the tmpro scene: the objects that the Benchmark03 component spawns, and TestTMPScript's
 * button toggling of text1.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

public class TmproTests
{
    [Fact]
    public void Benchmark03_SpawnsItsNpcsAsTextMeshProOrTextMesh()
    {
        Game.Load("tmpro");

        // The counts take every object in the player loop that carries each component type.
        var pro = PlayerLoop.Objects.Select(o => o.GetComponent<TextMeshPro>()).Where(t => t != null).ToList();
        var mesh = PlayerLoop.Objects.Select(o => o.GetComponent<TextMesh>()).Where(t => t != null).ToList();
        Assert.Equal(12, pro.Count);
        Assert.Equal(12, mesh.Count);
        Assert.All(pro, t => Assert.Equal("@", t.text));
        var font = Game.Get<TMPro.Examples.Benchmark03>("Benchmark03_TextMesh").TheFont;
        // Each TextMesh must use the benchmark's font and, on its renderer, that font's material.
        Assert.All(mesh, t => Assert.Equal(("@", font, font.material), (t.text, t.font, t.GetComponent<MeshRenderer>().sharedMaterial)));
    }

    [Fact]
    public void TestTMPScript_SaysHelloAndToggles()
    {
        Game.Load("tmpro");
        Assert.Equal("Hello!", Game.Get<TMP_Text>("text1").text);

        // Clicks alternate text1 between Changed! and Hello. The starting Hello! has an
        // exclamation mark that the toggle does not bring back.
        Game.Click("ChangeText_btn");
        Assert.Contains("text1: Changed!", Game.Command("show"));
        Game.Click("ChangeText_btn");
        Assert.Equal("Hello", Game.Get<TMP_Text>("text1").text);
        Game.Click("ChangeText_btn");
        Assert.Equal("Changed!", Game.Get<TMP_Text>("text1").text);
    }
}
