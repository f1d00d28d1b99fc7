/*
 * Drives the game through example.lay and example.play and checks what the player sees: catching
 * items, walking, spawning, rising difficulty, game over with a kept best score, and restart and
 * quit. Each test's constructor resets the static score, lives and quit flag, gives PlayerPrefs a
 * new temporary file and rebuilds the scene.
 */
using System.IO;
using UnityEngine;
using Xunit;

// The scripts keep static state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class game
{
    system sys;

    public game()
    {
        PlayerPrefs.path = Path.GetTempFileName();
        Application.quit = false;
        system.score = 0;
        system.life = 5;
        sys = example.lay();
    }

    /// <summary>
    /// A copy falls from y -2 at 3 per second for one second: at x 0 it meets the player after
    /// about 0.2 s, at x 7 it misses and reaches the Finish bar after about 0.87 s, and either way
    /// it must be gone.
    /// </summary>
    void fall(GameObject prefab, int form, float x)
    {
        var go = Object.Instantiate(prefab);
        go.GetComponent<drop>().form = form;
        go.transform.position = new Vector3(x, -2);
        go.GetComponent<Rigidbody>().velocity = new Vector3(0, -3);
        example.play("- 60");
        Assert.DoesNotContain(go, scene.objects);
    }

    [Fact]
    public void catching()
    {
        fall(sys.g1, 1, 0);
        Assert.Equal((10, 5), (system.score, system.life));
        fall(sys.g2, 2, 0);
        Assert.Equal((10, 4), (system.score, system.life));
        fall(sys.g3, 3, 0);
        Assert.Equal((15, 5), (system.score, system.life));
        // A caught form-0 copy and a form-1 copy missed at x 7 are expected to leave score and
        // lives unchanged.
        fall(sys.g1, 0, 0);
        fall(sys.g1, 1, 7);
        Assert.Equal((15, 5), (system.score, system.life));
    }

    [Fact]
    public void walking()
    {
        var t = example.player.transform;
        // Speed 6 for 30 frames, half a second, gives x 3; with LeftShift the same time moves back
        // only 1.5, and jump is ignored.
        example.play("D 30");
        Assert.Equal(3f, t.position.x, 3);
        example.play("A+LeftShift+jump 30");
        Assert.Equal(1.5f, t.position.x, 3);
        Assert.True(t.localScale.x < 0);
        // 600 frames would carry the player far past 8, the right marker's x, where it is expected
        // to stop.
        example.play("D 600");
        Assert.Equal(8f, t.position.x);
    }

    [Fact]
    public void spawning()
    {
        example.play("R");
        GameObject item() => scene.objects.Find(o => o.GetComponent<drop>() != null);
        for (int i = 0; i < 120 && item() == null; i++) example.play("-");
        var p = item().transform.position;
        float v = item().GetComponent<Rigidbody>().velocity.y;
        Assert.InRange(p.x, -8f, 8f);
        Assert.Equal(6f, p.y);
        Assert.InRange(v, -4f, -2f);
        example.play("-");
        // One frame moves the item by v/60, e.g. 6 - 0.05 = 5.95 when v is -3.
        Assert.Equal(6f + v / 60, item().transform.position.y, 4);
        Assert.NotEqual(0f, item().transform.eulerAngles.z);
    }

    [Fact]
    public void difficulty()
    {
        example.play("R");
        system.life = 99;
        example.play("- 5");
        foreach (var (level, share, frames) in new[] { (1, 0.7f, 600), (2, 0.5f, 600), (3, 0.4f, 600), (3, 0.4f, 600), (4, 0.32f, 300) })
        {
            example.play($"- {frames}");
            Assert.Equal(level, sys.level);
            Assert.Equal(share, sys.cd11 / sys.cd1, 3);
        }
        // The frames total 2705, which at 60 per second is 45.08 s.
        Assert.StartsWith("45.0", sys.t.text);
        Assert.Contains($"lives {system.life} score {system.score} best 0 | playing", example.screen());
    }

    [Fact]
    public void gameover()
    {
        Assert.Equal("0", sys.b.text);
        foreach (var score in new[] { 40, 10 })
        {
            example.play("R");
            system.gain(score);
            for (int i = 0; i < 5; i++) system.lose();
            example.play("- 2");
            Assert.False(sys.gaming);
            Assert.Contains($"game over, final {score}", example.screen());
            sys = example.lay();
            Assert.Equal("40", sys.b.text);
        }
    }

    [Fact]
    public void restart()
    {
        example.play("R");
        example.play("- 300");
        system.gain(7);
        system.life = 0;
        example.play("- 2");
        example.play("R");
        example.play("-");
        Assert.Equal(("0", "5", false), (sys.s.text, sys.l.text, sys.overtab.activeSelf));
        Assert.InRange(sys.timenow, 0f, 0.05f);
        example.play("Escape");
        Assert.True(Application.quit);
    }
}
