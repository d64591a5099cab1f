using DralaRioHost;
using UnityEngine;
using Xunit;

namespace DralaRio.Tests
{
    public class ObjectTests : LevelTest
    {
        [Fact]
        public void ASwitchDropsAPlatformThatLandsWithItsSurfaceEffects()
        {
            ObjectController rock = null;
            Load(() =>
            {
                TriggerController t = Switch("Tripwire", 8f, TriggerActivate.Player, TriggerAction.Default);
                t.delay = 0.5f;
                rock = Platform("Rock", 20f, 12f, MoveType.None, MoveMode.None, ObjectActivator.Trigger, t);
                rock.gravity = 20f;
                rock.fallDelay = 0.5f;
            });
            Play(" 30");
            Walk(45);
            Assert.Equal(12f, rock.transform.position.y);
            Play(" 30");
            Assert.True(rock.transform.position.y < 12f);
            Play(" 60");
            Assert.Equal(2f, rock.transform.position.y);
            Assert.True(rock.onGround && rock.rigidbody.isKinematic);
            Assert.NotNull(GameObject.Find("SurfaceFX_2(Clone)"));
            Assert.NotNull(GameObject.Find("SurfaceFX_5(Clone)"));
        }

        [Fact]
        public void PlatformsMoveOnceInALoopOrRoundASquareAfterTheirWait()
        {
            ObjectController once = null, loop = null, square = null;
            Load(() =>
            {
                once = Platform("Bridge", 20f, 10f, MoveType.MoveTo, MoveMode.Once, ObjectActivator.Default);
                once.distance = new Vector3(10f, 0f, 0f);
                once.wait = 1f;
                loop = Platform("Lift", 40f, 10f, MoveType.MoveTo, MoveMode.Loop, ObjectActivator.Default);
                loop.distance = new Vector3(0f, 5f, 0f);
                loop.wait = 0.5f;
                square = Platform("Square", 60f, 10f, MoveType.MoveSquare, MoveMode.Loop, ObjectActivator.Default);
                square.distance = new Vector3(4f, 4f, 0f);
                square.wait = 0.5f;
                once.speed = loop.speed = 5f;
                square.speed = 4f;
            });
            Play(" 45");
            Assert.Equal(20f, once.transform.position.x);
            Assert.True(loop.transform.position.y > 10f);
            Play(" 60");
            Assert.Equal(15f, loop.transform.position.y);
            Assert.Equal(new Vector3(64f, 10f, 0f), square.transform.position);
            Play(" 90");
            Assert.Equal(30f, once.transform.position.x);
            Assert.Equal(10f, loop.transform.position.y);
            Assert.Equal(new Vector3(64f, 14f, 0f), square.transform.position);
        }

        [Fact]
        public void PlatformsRotateOnceInALoopOrConstantlyOnTheirSwitch()
        {
            ObjectController once = null, loop = null, spinner = null;
            Load(() =>
            {
                TriggerController t = Switch("Crank", 8f, TriggerActivate.Player, TriggerAction.Default);
                once = Platform("Flap", 80f, 10f, MoveType.Rotate, MoveMode.Once, ObjectActivator.Default);
                loop = Platform("Seesaw", 100f, 10f, MoveType.Rotate, MoveMode.Loop, ObjectActivator.Default);
                loop.wait = 0.5f;
                spinner = Platform("Wheel", 120f, 10f, MoveType.Rotate, MoveMode.Constant, ObjectActivator.Trigger, t);
                foreach (ObjectController c in new[] { once, loop, spinner })
                {
                    c.distance = new Vector3(0f, 0f, 1f);
                    c.rotate = new Vector3(0f, 0f, 90f);
                    c.speed = 90f;
                }
                spinner.speed = 1f;
            });
            Play(" 30");
            Assert.Equal(0f, spinner.transform.eulerAngles.z);
            Walk(60);
            Assert.Equal(90f, once.transform.eulerAngles.z);
            Assert.Equal(90f, loop.transform.eulerAngles.z);
            Assert.NotEqual(0f, spinner.transform.eulerAngles.z);
            Play(" 100");
            Assert.Equal(0f, loop.transform.eulerAngles.z);
            Assert.Equal(90f, once.transform.eulerAngles.z);
        }
    }
}
