using DralaRioHost;
using UnityEngine;
using Xunit;

namespace DralaRio.Tests
{
    public class AreaTests : LevelTest
    {
        [Fact]
        public void TheCameraEnteringAnAreaSwitchesItsGroupsOnAndLeavingSwitchesThemOff()
        {
            GameObject wall = null, rock = null, ladder = null, stone = null;
            TriggerController gate = null;
            ObjectController lift = null;
            EnemyGameplay enemy = null;
            Load(() =>
            {
                GameObject view = GameScene.Obj("CameraArea", GameObject.Find("Camera_Target"));
                view.tag = "CameraArea";
                GameScene.Add<BoxCollider>(view).isTrigger = true;
                GameScene.Add<Rigidbody>(view).isKinematic = true;
                GameObject area = GameScene.Obj("Area", null, 40f, 10f, 0f);
                BoxCollider volume = GameScene.Add<BoxCollider>(area);
                volume.isTrigger = true;
                volume.size = new Vector3(30f, 40f, 10f);
                AreaController a = GameScene.Add<AreaController>(area);
                a.colliders = GameScene.Obj("Colliders", area).transform;
                wall = GameScene.Obj("Wall", a.colliders.gameObject);
                a.level = GameScene.Obj("Level", area).transform;
                rock = GameScene.Obj("Rock", GameScene.Obj("Cliff", GameScene.Obj("Rocks", a.level.gameObject)));
                a.dynamic = GameScene.Obj("Dynamic", area).transform;
                lift = Platform("Lift", 45f, 10f, MoveType.MoveTo, MoveMode.Loop, ObjectActivator.Default);
                lift.distance = new Vector3(0f, 5f, 0f);
                lift.speed = 5f;
                lift.transform.parent = a.dynamic;
                a.gameplay = GameScene.Obj("Gameplay", area).transform;
                gate = Switch("Gate", 45f, TriggerActivate.Player, TriggerAction.Default);
                gate.transform.parent = a.gameplay;
                ladder = GameScene.Box("Ladder", new Vector3(50f, 5f, 0f), new Vector3(2f, 10f, 2f), 0, ObjectClass.LadderY);
                ladder.transform.parent = a.gameplay;
                a.enemies = GameScene.Obj("Enemies", area).transform;
                enemy = GameScene.Add<EnemyGameplay>(GameScene.Obj("Toad", a.enemies.gameObject));
                a.test = GameScene.Obj("Props", area).transform;
                GameObject pedestal = GameScene.Obj("Pedestal", GameScene.Obj("Hall", a.test.gameObject));
                GameScene.Add<Animation>(pedestal);
                GameScene.Add<AnimationController>(pedestal);
                stone = GameScene.Obj("Stone", pedestal);
            });
            Play(" 30");
            Assert.False(wall.activeSelf || rock.activeSelf || lift.gameObject.activeSelf || gate.gameObject.activeSelf || ladder.activeSelf || stone.activeSelf);
            Assert.Equal(90, enemy.currentAction);
            Walk(130);
            Assert.True(wall.activeSelf && rock.activeSelf && lift.gameObject.activeSelf && gate.gameObject.activeSelf && ladder.activeSelf && stone.activeSelf);
            Assert.Equal(92, enemy.currentAction);
            Assert.NotEqual(10f, lift.transform.position.y);
            Play("Horizontal=-1 100");
            Assert.False(wall.activeSelf || rock.activeSelf || lift.gameObject.activeSelf || gate.gameObject.activeSelf || ladder.activeSelf || stone.activeSelf);
            Assert.Equal(90, enemy.currentAction);
            Assert.Equal(new Vector3(45f, 10f, 0f), lift.transform.position);
        }

        [Fact]
        public void AListenerCollectsTheObjectsInItsVolumeAndSwitchesThem()
        {
            Listener listener = null;
            ObjectController lift = null;
            BlockController block = null;
            CollectibleMain coin = null;
            GameObject crate = null, outside = null;
            Load(() =>
            {
                GameObject zone = GameScene.Box("Listener", new Vector3(70f, 10f, 0f), new Vector3(20f, 20f, 10f), 0, ObjectClass.Listener);
                zone.collider.isTrigger = true;
                GameScene.Add<Rigidbody>(zone).isKinematic = true;
                listener = GameScene.Add<Listener>(zone);
                listener.waitTime = 1f;
                lift = Platform("Lift", 65f, 10f, MoveType.MoveTo, MoveMode.Loop, ObjectActivator.Default);
                lift.distance = new Vector3(0f, 5f, 0f);
                lift.speed = 5f;
                lift.tag = "Object";
                block = Block("Crate", 75f, 15f);
                block.GetComponent<BlockMain>().enabled = false;
                GameObject item = GameScene.Box("Coin", new Vector3(70f, 5f, 0f), Vector3.one, 0, ObjectClass.Collectible);
                GameScene.Add<CollectibleProperties>(item);
                coin = GameScene.Add<CollectibleMain>(item);
                coin.enabled = false;
                crate = GameScene.Box("Barrel", new Vector3(72f, 5f, 0f), Vector3.one, 0, ObjectClass.GameAsset);
                outside = GameScene.Box("Far", new Vector3(90f, 5f, 0f), Vector3.one, 0, ObjectClass.GameAsset);
                crate.tag = outside.tag = "Object";
            });
            Play(" 150");
            Assert.True(listener.objectArrayDone);
            listener.deactiveListener = true;
            Play(" 1");
            Assert.False(lift.gameObject.activeSelf || crate.activeSelf);
            Assert.Equal(new Vector3(65f, 10f, 0f), lift.transform.position);
            Assert.True(outside.activeSelf && block.transform.position.y == 15f);
            listener.activateListener = true;
            Play(" 90");
            Assert.True(lift.gameObject.activeSelf && crate.activeSelf && coin.enabled);
            Assert.True(block.onGround);
        }
    }
}
