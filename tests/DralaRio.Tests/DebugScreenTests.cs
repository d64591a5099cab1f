using System;
using System.IO;
using DralaRioHost;
using UnityEngine;
using Xunit;

namespace DralaRio.Tests
{
    public class DebugScreenTests : GameTest
    {
        // Plays one line and returns what the game logged meanwhile, as dralario.exe prints it.
        static string PlayLogged(string line)
        {
            TextWriter console = Console.Out;
            StringWriter log = new StringWriter();
            Console.SetOut(log);
            try
            {
                Play(line);
            }
            finally
            {
                Console.SetOut(console);
            }
            return log.ToString();
        }

        static void Click(float x, float y)
        {
            Play("Mouse=" + x + "," + (UnityEngine.Screen.height - y) + " Mouse0");
            Play(" 2");
        }

        [Fact]
        public void DebugBarShowsPlayerValuesAndItsTargetingToggleLetsDrawGlLabelTheNearestHit()
        {
            Load(() =>
            {
                GameScene.Add<DebugController>(GameScene.Obj("DebugBar")).isActive = true;
                GameScene.Add<DrawGL>(GameObject.Find("Camera_Main")).mat = GameScene.Mat();
                GameScene.Box("Sign", new Vector3(10f, 4.55f, 0f), new Vector3(2f, 0.2f, 4f), 0, ObjectClass.Wall, Database.Environment.SurfaceType.Rock);
            });
            Play(" 60");
            string report = MenuTests.Report();
            Assert.Contains("gui: FPS: 59", report);
            Assert.Contains("gui: Time: 0:0:1", report);
            Assert.Contains("gui: Health: 10 / 10", report);
            Assert.Contains("gui: Show Raycast Targeting", report);
            Assert.DoesNotContain("gui: name:", report);
            Click(500f, UnityEngine.Screen.height - 10f);
            Assert.True(Get<PlayerRaycast>("Player").showRaycastTargeting);
            Assert.Contains("gui: name: Sign surface:  Rock", MenuTests.Report());
        }

        [Fact]
        public void InfoScreensShowGameStatsTheCodexTabsAndTheMapGrid()
        {
            Load(() =>
            {
                GameObject system = GameObject.Find("System");
                system.GetComponent<GameStats>().showGameStats = true;
                GameScene.Add<TrophyDatabase>(system);
                GameScene.Add<Codex>(system).showCodex = true;
                GameScene.Add<Map>(GameScene.Obj("Map")).mapOn = true;
            });
            string log = PlayLogged(" 2");
            Assert.Contains("Codex: CodexWindow()", log);
            Assert.DoesNotContain("Exception", log);
            Get<GameStats>("System").TrophyCollected(101);
            string report = MenuTests.Report();
            Assert.Contains("gui: Game Stats Window\ngui: Coins Found: 0 / 500\ngui: Rooms Found: 0 / 100", report);
            Assert.Contains("gui: Codex Window\ngui: Bestiary\ngui: Trophies", report);
            float x = UnityEngine.Screen.width / 2 - 300, y = UnityEngine.Screen.height / 2 - 200;
            Click(x + 110f, y + 10f);
            Assert.Contains("gui: Trophies Found: 1 / 500\ngui: Trophy: 101", MenuTests.Report());
            Click(x + 50f, y + 85f);
            Assert.Contains("gui: Name: Puzzle Trophy 1\ngui: Description: Puzzle 1 Solved.", MenuTests.Report());
            Click(x + 30f, y + 10f);
            Assert.Contains("gui: Unidentified\ngui: Unidentified", MenuTests.Report());
        }

        [Fact]
        public void OverlayCameraLogsWhatItsRayHits()
        {
            Load(() =>
            {
                GameScene.Add<OverlayCameraController>(GameScene.Obj("OverlayCamera", null, 0f, 7000f, -10f));
                GameScene.Box("Overlay_Hit", new Vector3(0f, 7000f, 0f), Vector3.one, 0, ObjectClass.Wall);
            });
            Assert.Contains("Overlay_Hit", PlayLogged(""));
            GameObject.Find("Overlay_Hit").SetActive(false);
            Assert.DoesNotContain("Overlay_Hit", PlayLogged(""));
        }
    }
}
