// Job 16: the scripts that prefabs and scene objects carry, each on an object in a running scene.
using Player;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class SmallScriptsTests : PlayTest
    {
        /// <summary>
        /// Starts a session and loads the Credit scene, so that every test builds its objects
        /// inside a running scene that updates them each frame.
        /// </summary>
        static Session InScene()
        {
            Session s = Play.Start();
            s.Run("load Credit");
            return s;
        }

        [Fact]
        public void FadingTextDestroysItselfAfterItsTime()
        {
            Session s = InScene();
            GameObject text = new GameObject("Damage");
            tk2dTextMesh mesh = text.AddComponent<tk2dTextMesh>();
            text.AddComponent<AutoDestroySoft>();
            GameObject panel = new GameObject("Info");
            // The title is a separate object, and the panel takes it down with itself; the last
            // assertion checks that no object named Title is left.
            panel.AddComponent<AutoDestroySoftFond>().title = new GameObject("Title");

            // After 1 s the text still exists but its mesh alpha has dropped. By 1.6 s it is
            // destroyed, while the panel waits for a click.
            s.Run("wait 1");
            Assert.True(text != null);
            Assert.True(mesh.color.a < 1f);
            s.Run("wait 0.6");
            Assert.True(text == null);
            Assert.True(panel != null);

            // Any click removes the panel together with its title.
            s.Run("click 10 10");
            Assert.True(panel == null);
            Assert.Null(GameObject.Find("Title"));
        }

        [Fact]
        public void HoveredButtonBouncesAndGreysThenComesBack()
        {
            Session s = InScene();
            GameObject button = new GameObject("Play");
            button.transform.position = new Vector3(300, 200, 0);
            // A unit BoxCollider scaled by 64 spans x 268 to 332 and y 168 to 232. So the mouse at
            // 300,200 hovers over it and 800,600 is outside.
            button.transform.localScale = new Vector3(64, 64, 1);
            button.AddComponent<BoxCollider>();
            tk2dSprite sprite = button.AddComponent<tk2dSprite>();
            button.AddComponent<BouncingButton>();

            // Read early in the punch (4 swings in 0.4 s: it passes through rest every 0.1 s).
            s.Run("mouse 300 200");
            s.Run("wait 0.04");
            Assert.Equal(new Color(0.5f, 0.5f, 0.5f, 1), sprite.color);
            Assert.NotEqual(200f, button.transform.position.y);

            // Half a second after leaving is longer than the 0.4 s punch. The colour must be white
            // again and y back at 200 to three decimals.
            s.Run("mouse 800 600");
            s.Run("wait 0.5");
            Assert.Equal(Color.white, sprite.color);
            Assert.Equal(200f, button.transform.position.y, 3);
        }

        [Fact]
        public void HoveredDiceSetTurnsItsDiceAndPutsThemBackOnLeaving()
        {
            Session s = InScene();
            GameObject set = new GameObject("DiceSet");
            set.transform.position = new Vector3(300, 200, 0);
            set.transform.localScale = new Vector3(64, 64, 1);
            set.AddComponent<BoxCollider>();
            TurnDice turn = set.AddComponent<TurnDice>();
            turn.dice1 = new GameObject("Dice1");
            turn.dice2 = new GameObject("Dice2");
            turn.dice1.AddComponent<Rigidbody>();
            turn.dice2.AddComponent<Rigidbody>();
            // Dice2 starts at 40,0,0. After being moved to 90,50,0 during the hover, leaving the
            // set must restore this start position.
            turn.dice2.transform.localPosition = new Vector3(40, 0, 0);

            s.Run("mouse 300 200");
            s.Run("wait 1.1");
            Assert.NotEqual(Vector3.zero, turn.dice1.transform.localEulerAngles);
            Assert.True(turn.dice1.GetComponent<Rigidbody>().isKinematic);

            turn.dice2.transform.localPosition = new Vector3(90, 50, 0);
            s.Run("mouse 800 600");
            s.Run("wait 0.5");
            Assert.Equal(new Vector3(40, 0, 0), turn.dice2.transform.localPosition);
        }

        [Fact]
        public void BackgroundTilesTheScreenIn64PixelSteps()
        {
            Session s = InScene();
            GameObject back = new GameObject("Back");
            back.AddComponent<MeshRenderer>();
            back.AddComponent<CalculduFond>();
            // The material's texture scale counts the 64-pixel tiles across and down the session's
            // screen, here 22 by 12.
            Assert.Equal(new Vector2(22, 12), back.GetComponent<Renderer>().material.mainTextureScale);
        }

        [Fact]
        public void ZoomIconGrowsAndFades()
        {
            Session s = InScene();
            GameObject icon = new GameObject("Icon");
            tk2dSprite sprite = icon.AddComponent<tk2dSprite>();
            icon.AddComponent<ZoomIcon>();
            s.Run("wait 1");
            Assert.True(icon.transform.localScale.x > 1f);
            // One second after starting, the icon has grown above scale 1 and its alpha is below
            // 0.6.
            Assert.True(sprite.color.a < 0.6f);
        }

        [Fact]
        public void RotateSpinsAboutYAt100DegreesASecond()
        {
            Session s = InScene();
            GameObject coin = new GameObject("Coin");
            coin.AddComponent<Rotate>();
            // At 100 degrees a second, 0.5 s gives 50 degrees. The range 45 to 55 allows for
            // frame-step error.
            s.Run("wait 0.5");
            Assert.InRange(coin.transform.eulerAngles.y, 45f, 55f);
        }
    }
}
