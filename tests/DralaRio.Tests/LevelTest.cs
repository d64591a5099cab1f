using DralaRioHost;
using UnityEngine;

namespace DralaRio.Tests
{
    // The level objects the level-logic tests add to the game's scene, built as a level holds them.
    public abstract class LevelTest : GameTest
    {
        // A switch volume standing on the floor at x, as tall as the player.
        protected static TriggerController Switch(string name, float x, TriggerActivate by, TriggerAction action)
        {
            GameObject go = GameScene.Box(name, new Vector3(x, 2.5f, 0f), new Vector3(2f, 5f, 4f), 0, ObjectClass.Trigger);
            go.collider.isTrigger = true;
            TriggerController t = GameScene.Add<TriggerController>(go);
            t.triggerActivate = by;
            t.triggerAction = action;
            return t;
        }

        protected static ObjectController Platform(string name, float x, float y, MoveType type, MoveMode mode, ObjectActivator by, params TriggerController[] triggers)
        {
            GameObject go = GameScene.Box(name, new Vector3(x, y, 0f), new Vector3(6f, 4f, 4f), GameScene.LayerGround, ObjectClass.Ground);
            GameScene.Add<Rigidbody>(go).useGravity = false;
            GameScene.Add<ObjectProperties>(go).objectActivator = by;
            ObjectController c = GameScene.Add<ObjectController>(go);
            c.moveType = type;
            c.moveMode = mode;
            GameScene.Add<ObjectTrigger>(go).Triggers = System.Array.ConvertAll(triggers, t => t.gameObject);
            GameScene.Add<ObjectGameplay>(go);
            GameScene.Add<ObjectCollision>(go);
            GameScene.Add<ObjectMain>(go);
            return c;
        }

        protected static BlockController Block(string name, float x, float y)
        {
            GameObject go = GameScene.Box(name, new Vector3(x, y, 0f), new Vector3(3f, 3f, 3f), 15, ObjectClass.Block);
            GameScene.Add<Rigidbody>(go).useGravity = false;
            GameScene.Add<BlockProperties>(go);
            BlockController c = GameScene.Add<BlockController>(go);
            c.gravity = 20f;
            c.useGravity = true;
            GameScene.Add<BlockCollision>(go);
            GameScene.Add<BlockTrigger>(go);
            GameScene.Add<BlockRaycast>(go);
            GameScene.Add<BlockMain>(go);
            return c;
        }

        protected static void Walk(int frames)
        {
            Play("Horizontal=1 " + frames);
        }
    }
}
