using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game afresh, with the player standing on the ground and the slimes not seeing him,
// whatever the scripts' statics kept from the test before.
public abstract class Session
{
    /// <summary>
    /// Game is driven through static calls, so tests run one at a time and each starts with
    /// Game.Start.
    /// </summary>
    protected Session()
    {
        Game.Start();
        Run("trigger exit slimeEye", "wait 21", "collision enter ground", "collision stay ground");
    }

    /// <summary>
    /// Returns everything the lines printed, in order.
    /// </summary>
    protected static string Run(params string[] lines) => string.Concat(lines.Select(Game.Run));

    protected static string Get(string name, string key)
    {
        // Matches only the two-space indented line of this exact key.
        var match = Regex.Match(Run("show " + name), "^  " + Regex.Escape(key) + " = (.*)$", RegexOptions.Multiline);
        Assert.True(match.Success, name + " shows no " + key);
        return match.Groups[1].Value;
    }

    protected static float Number(string name, string key) => float.Parse(Get(name, key), CultureInfo.InvariantCulture);

    protected static float[] Vector(string name, string key)
    {
        // Takes the numbers between the first parentheses, so both "(x, y)" and "RGBA(r, g, b, a)"
        // parse. InvariantCulture keeps '.' as the decimal point.
        return Get(name, key).Split('(', ')')[1].Split(", ").Select(part => float.Parse(part, CultureInfo.InvariantCulture)).ToArray();
    }

    protected static bool Exists(string name) => !Run("show " + name).StartsWith("unknown object");

    /// <summary>
    /// A bar scale of 1 stands for 1000 hp, e.g. 0.94 gives 940.
    /// </summary>
    protected static float BossHp() => Vector("bossHPbar", "scale")[0] * 1000;

    protected static string HitBoss() => Run("wait 111", "trigger enter boss");
}
