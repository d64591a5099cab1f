using System;
using System.IO;
using DralaRioHost;
using UnityEngine;
using Xunit;

namespace DralaRio.Tests
{
    public class StartTests : GameTest
    {
        [Fact]
        public void HoldingHorizontalWalksThePlayer()
        {
            Load();
            Play(" 40");
            float x = PlayerPosition.x;
            Play("Horizontal=1 30");
            Assert.True(PlayerPosition.x > x + 5f);
        }
    }
}
