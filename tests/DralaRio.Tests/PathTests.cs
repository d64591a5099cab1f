using DralaRioHost;
using UnityEngine;
using Xunit;

namespace DralaRio.Tests
{
    public class PathTests : LevelTest
    {
        // A path through (30, 6), (40, 6) and (40, 12): its mesh's points at scale 2.
        static GameObject Path()
        {
            GameObject path = GameScene.Obj("Path", null, 30f, 6f, 0f);
            Mesh mesh = new Mesh();
            mesh.vertices = new[] { Vector3.zero, new Vector3(5f, 0f, 0f), new Vector3(5f, 3f, 0f) };
            GameScene.Add<MeshFilter>(path).sharedMesh = mesh;
            path.transform.localScale = new Vector3(2f, 2f, 1f);
            GameScene.Add<PathRenderer>(path);
            return path;
        }

        static PathFollow Follower(string name, GameObject path, FollowMode mode, FollowStart start)
        {
            PathFollow f = GameScene.Add<PathFollow>(GameScene.Obj(name, null, 0f, 20f, 0f));
            f.path = path.transform;
            f.velocity = 10f;
            f.followMode = mode;
            f.followStart = start;
            return f;
        }

        static void Near(float x, float y, PathFollow f)
        {
            Assert.True(Vector3.Distance(new Vector3(x, y, 0f), f.transform.position) < 1f, f.name + " at " + f.transform.position);
        }

        [Fact]
        public void ASwitchSendsAFollowerAlongItsPath()
        {
            PathFollow f = null;
            Load(() =>
            {
                TriggerController t = Switch("Bell", 8f, TriggerActivate.Player, TriggerAction.Default);
                f = Follower("Bird", Path(), FollowMode.Once, FollowStart.First);
                GameScene.Add<EventController>(f.gameObject).eventActivator = t.transform;
            });
            Play(" 90");
            Assert.False(f.enabled);
            Near(30f, 6f, f);
            Walk(45);
            Assert.True(f.enabled);
            Play(" 120");
            Near(40f, 12f, f);
        }

        [Fact]
        public void FollowersTakeEachModeFromEitherEnd()
        {
            PathFollow once = null, repeat = null, loop = null, pingPong = null, back = null;
            Load(() =>
            {
                GameObject path = Path();
                once = Follower("Once", path, FollowMode.Once, FollowStart.First);
                repeat = Follower("Repeat", path, FollowMode.Repeat, FollowStart.First);
                loop = Follower("Loop", path, FollowMode.Loop, FollowStart.First);
                pingPong = Follower("PingPong", path, FollowMode.PingPong, FollowStart.First);
                back = Follower("Back", path, FollowMode.Once, FollowStart.Last);
            });
            Play(" 1");
            Near(40f, 12f, back);
            Play(" 119");
            Near(34f, 6f, repeat);
            Assert.True(loop.transform.position.x < 39f && loop.transform.position.y > 7f);
            Assert.True(pingPong.transform.position.x > 39f && pingPong.transform.position.y < 11f);
            Play(" 30");
            Near(40f, 12f, once);
            Near(30f, 6f, back);
        }
    }
}
