/*
 * Checks the level scenes' moving parts by running real engine frames: throwers releasing bottles
 * in levels 2 to 6, a landed bottle breaking into pieces, and props and the help hand in levels 7
 * to 19. Level goes through the menu only while the game scene is not yet open, then switches
 * levels by reloading, so one test can walk many levels in a single start. Named, Angle and
 * Reaches read back what the frames produced.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class SceneTests : GameTest
{
    // Opens a level: through the menu the first time, then by the game's retry with another level selected.
    static void Level(int level)
    {
        if (Engine.ActiveSceneName != "GameScene")
        {
            ToLevel(level);
            return;
        }
        // The selection changes before LoadScene, and half a second of frames follows as after
        // ToLevel, so both paths leave a level at the same point.
        StaticVariables.my_levelSelected = level;
        Find<GameManager>().LoadScene();
        Engine.Run(0.5f);
    }

    // The object of that name in the open level (or the scene's interface).
    static Transform Named(string name) => Engine.AllObjects.First(o => o.name == name && o.activeInHierarchy).transform;

    /// <summary>
    /// Folds any angle into -180 up to but not including 180, so wrapped Euler readings compare by
    /// sign: 350 gives 890 % 360 - 180 = -10, and -30, whose C# remainder stays -30, gives 510 %
    /// 360 - 180 = -30.
    /// </summary>
    static float Angle(float degrees) => ((degrees % 360) + 540) % 360 - 180;

    // Runs frames until the value has reached each of the given values in turn.
    static void Reaches(Func<float> value, float seconds, params float[] values)
    {
        int next = 0;
        // The budget is the time divided by Engine.Step frames, and the loop ends early once every
        // target is passed.
        for (int i = 0; i < seconds / Engine.Step && next < values.Length; i++)
        {
            Engine.Frame();
            // At most one target is passed per frame, and targets count only in order, each within
            // 0.05; a value seen before its turn does not count.
            if (Math.Abs(value() - values[next]) < 0.05f) next++;
        }
        Assert.True(next == values.Length, "reached " + next + " of " + string.Join(", ", values) + " in " + seconds + " s");
    }

    [Fact]
    public void Job_12_Throwers_throw_their_bottles_one_at_a_time_onto_the_line_of_fire_and_reset_after_the_last()
    {
        // Each level is paired with the seconds its throws should be apart.
        foreach (var (level, every) in new[] { (2, 4f), (3, 4f), (4, 4f), (5, 3f), (6, 2.5f) })
        {
            Level(level);
            GameManager game = Find<GameManager>();
            Transform parent = Named("Parent_Bottles");
            GameObject[] bottles = parent.Cast<Transform>().Select(t => t.gameObject).ToArray();
            Vector3 start = parent.position;
            Assert.All(bottles, b => Assert.False(b.activeSelf));
            List<float> throws = new List<float>();
            // One interval per bottle plus 2 s of slack.
            for (int i = 0; i < (2 + bottles.Length * every) / Engine.Step && throws.Count < bottles.Length; i++)
            {
                Engine.Frame();
                // A bottle counts once it carries a Rigidbody, whether active or not, so a shot
                // bottle stays counted and the count grows by one per throw.
                int flying = bottles.Count(b => b.GetComponent<Rigidbody>() != null);
                if (flying == throws.Count) continue;
                // The next bottle in line, and only it, is thrown; half a second later it is on the line of fire.
                throws.Add(Time.time);
                GameObject thrown = bottles[throws.Count - 1];
                // Fails if two bottles started flying in the same frame or one was skipped.
                Assert.Equal(throws.Count, flying);
                Engine.Run(0.5f);
                if (throws.Count < bottles.Length)
                {
                    game.Shoot_Now();
                    Assert.False(thrown.activeSelf, "level " + level + ": bottle " + throws.Count + " missed at " + thrown.transform.position);
                    Assert.Equal(throws.Count, game.ShotBottlesCount);
                    continue;
                }
                // The last bottle flies like the others; the set is pushed aside before the reset.
                Assert.True(thrown.activeSelf && thrown.transform.localPosition.magnitude > 1);
                // Moving the set away makes the final check show that the reset puts it back at
                // its starting world position rather than leaving it untouched.
                parent.localPosition = new Vector3(1, 2, 3);
            }
            Assert.Equal(bottles.Length, throws.Count);
            // Zipping the list against itself shifted by one yields consecutive gaps; with every =
            // 4, throws at 1.0, 5.0 and 9.02 pass, while 9.1 would fail.
            Assert.All(throws.Skip(1).Zip(throws, (b, a) => b - a), gap => Assert.InRange(gap, every - 0.05f, every + 0.05f));
            // On the next tick every bottle is hidden at its place and the set is back where it stood in the world.
            Engine.Run(every);
            Assert.All(bottles, b => Assert.True(!b.activeSelf && b.GetComponent<Rigidbody>() == null && b.transform.localPosition.magnitude < 1e-4f));
            Assert.True((parent.position - start).magnitude < 1e-3f, "level " + level + ": set at " + parent.position + ", not " + start);
        }
    }

    [Fact]
    public void Job_13_A_thrown_bottle_that_lands_breaks_into_pieces_of_its_own_colour()
    {
        ToLevel(2);
        GameObject bottle = Named("Parent_Bottles").GetChild(0).gameObject;
        Color glass = bottle.GetComponent<Renderer>().material.color;
        // No shot is fired here, so the break effect comes from the bottle landing.
        RunUntil(() => Engine.AllObjects.Any(o => o.name == "BottleBreak(Clone)"), 6);
        Transform pieces = Engine.AllObjects.First(o => o.name == "BottleBreak(Clone)").transform.GetChild(0);
        Assert.False(bottle.activeSelf);
        // The effect's first child holds the pieces; six are expected.
        Assert.Equal(6, pieces.childCount);
        Assert.All(pieces.Cast<Transform>(), p => Assert.True(p.GetComponent<Renderer>().material.color == glass && p.GetComponent<Rigidbody>() != null));
    }

    [Fact]
    public void Job_14_Scene_props_and_the_help_hand_move_turn_and_pulse_as_their_fields_say()
    {
        // Per frame spins: the turn of 5 frames about z.
        var spins = new Dictionary<int, (string part, float perFrame)> { { 7, ("Barrel", -3) }, { 14, ("Rotor1", 10) }, { 16, ("Tyre1", 5) }, { 18, ("Windmill", 2) }, { 19, ("Wheel1", -4) } };
        // Tweens: the values reached in turn within the time.
        var tweens = new Dictionary<int, (string part, Func<Transform, float> value, float seconds, float[] values)>
        {
            { 7, ("Barrel", t => t.localPosition.x, 8.5f, new[] { -3f }) },
            { 8, ("Prop", t => Angle(t.localEulerAngles.y), 9.5f, new[] { -30f, 30f }) },
            { 9, ("Boat", t => Angle(t.localEulerAngles.z), 8.5f, new[] { -8f }) },
            { 10, ("Bottle1", t => t.localPosition.y, 2.5f, new[] { 0.3f, 0f }) },
            { 11, ("BoxDoor", t => t.localPosition.y, 8, new[] { 2f, 0f }) },
            { 12, ("Prop", t => t.localPosition.x, 4.5f, new[] { 2f, 6f }) },
            { 13, ("Drone", t => t.localPosition.y, 5.5f, new[] { 0.5f }) },
            { 14, ("Prop", t => t.position.x, 8.5f, new[] { -6f }) },
            { 15, ("Prop", t => t.GetComponent<Light>().intensity, 2.5f, new[] { 10f, 5f }) },
            { 16, ("Car", t => t.position.x, 8.5f, new[] { -8f }) },
            { 17, ("Crate", t => t.localPosition.z, 5.5f, new[] { 4f }) },
            { 19, ("Cart", t => t.position.x, 6.5f, new[] { -6f }) },
        };
        for (int level = 7; level <= 19; level++)
        {
            Level(level);
            if (spins.TryGetValue(level, out var spin))
            {
                Transform part = Named(spin.part);
                float before = part.localEulerAngles.z;
                // Engine.Run(0.1f) covers the five frames the spin table assumes.
                Engine.Run(0.1f);
                // The difference is folded so wrapping does not matter: the barrel's -3 a frame
                // going from 0 to 345 reads -15, inside -15.1 to -14.9.
                Assert.InRange(Angle(part.localEulerAngles.z - before), 5 * spin.perFrame - 0.1f, 5 * spin.perFrame + 0.1f);
            }
            // Levels 7, 14, 16 and 19 have both a spin and a tween; the tween is measured after
            // the spin's 0.1 s.
            if (tweens.TryGetValue(level, out var tween))
            {
                Transform part = Named(tween.part);
                Reaches(() => tween.value(part), tween.seconds, tween.values);
            }
        }
        // The hand is checked once the challenges have started on the last level opened, 19.
        Find<GameManager>().ShowChallengesGo_M();
        Transform hand = Named("Hand");
        Reaches(() => hand.localPosition.x, 2.5f, 200, 0);
    }
}
