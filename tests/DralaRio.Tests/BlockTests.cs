using System.Linq;
using DralaRioHost;
using UnityEngine;
using Xunit;

namespace DralaRio.Tests
{
    public class BlockTests : LevelTest
    {
        [Fact]
        public void BlocksFallOntoGroundDynamicObjectsOrBlocksSenseTheirNeighboursAndAShotResetsThem()
        {
            BlockController a = null, b = null, c = null, d = null, e = null;
            Load(() =>
            {
                e = Block("E", 13f, 1.5f);
                a = Block("A", 20f, 8f);
                b = Block("B", 20f, 14f);
                c = Block("C", 23.2f, 6f);
                GameScene.Box("Barrel", At(40f, 1f), new Vector3(2f, 2f, 2f), 15, ObjectClass.Dynamic);
                d = Block("D", 40f, 8f);
            });
            Play(" 110");
            Assert.Equal(FloorY + 8f, a.transform.position.y);
            Play(" 90");
            Assert.Equal(new[] { FloorY + 1.5f, FloorY + 4.5f, FloorY + 1.5f, FloorY + 3.5f }, new[] { a, b, c, d }.Select(x => (float)System.Math.Round(x.transform.position.y, 3)));
            Assert.True(a.onGround && b.onGround && c.onGround && d.onGround);
            Assert.True(a.disabledRight && c.disabledLeft);
            Assert.False(a.disabledLeft || c.disabledRight || b.disabledRight);
            GameObject shot = Body(GameScene.Box("Shot", At(8f, 1.2f), Vector3.one, 0, ObjectClass.Projectile));
            ProjectileProperties p = GameScene.Add<ProjectileProperties>(shot);
            p.direction = new Vector3(1f, 0f, 0f);
            p.speed = 20f;
            GameScene.Add<ProjectileMain>(shot);
            Play(" 35");
            Assert.True(a.transform.position.y > FloorY + 7f && e.onGround);
            Play(" 80");
            Assert.Equal(new[] { FloorY + 4.5f, FloorY + 1.5f, FloorY + 1.5f }, new[] { a, b, c }.Select(x => (float)System.Math.Round(x.transform.position.y, 3)));
            Assert.True(a.onGround && b.onGround && c.onGround && e.onGround);
        }
    }
}
