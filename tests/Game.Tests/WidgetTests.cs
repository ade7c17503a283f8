/*
 * Exercises UI pieces and helpers that work alone, outside any scene, plus a coin-mode switch and
 * a two-column list. Every test except the CSV one starts from EngineLoop.Reset and advances time
 * only through EngineLoop.Frame, so each expected value follows from how many frames of what
 * length are run. Objects are made with new GameObject or PrefabFactory.Build, and the component
 * under test is read back after those frames.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UI.Extension;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>Widgets and helpers: CSV, sprite-frame animation, text gradient, coroutines.</summary>
    public class WidgetTests
    {
        [Fact]
        public void CsvWritesQuotesSeparatorsAndLineBreaksAndReadsThemBack()
        {
            List<List<string>> rows = new List<List<string>>
            {
                new List<string> { "plain", "a,b", "say \"hi\"", "two\nlines", "" },
                new List<string> { "\"", "x" },
            };
            MemoryStream stream = new MemoryStream();
            // The writer is disposed before the stream is read, so all output is there; a leading
            // UTF-8 byte order mark is trimmed.
            using (CsvWriter w = new CsvWriter(stream)) w.WriteAll(rows);
            string text = Encoding.UTF8.GetString(stream.ToArray()).TrimStart('\uFEFF');
            // Fields with a comma, quote or line break are quoted and inner quotes doubled, so a
            // lone quote becomes four quote characters; the empty last field leaves a trailing
            // comma, rows end with CRLF and the newline inside a field stays LF.
            Assert.Equal("plain,\"a,b\",\"say \"\"hi\"\"\",\"two\nlines\",\r\n\"\"\"\",x\r\n", text);
            List<List<string>> back = new List<List<string>>();
            using (CsvReader r = new CsvReader(new MemoryStream(Encoding.UTF8.GetBytes(text)))) r.ReadAll(back);
            // Reading back must give the same rows, including the empty field and the embedded
            // newline.
            Assert.Equal(rows, back);
        }

        /// <summary>
        /// Builds an Image with the animation component and three blank sprites. It runs one frame
        /// before setUp so the component's start-up has happened, then the given number of 0.11 s
        /// frames, and returns the indices the animation reported.
        /// </summary>
        static List<int> Run<T>(System.Action<T, List<Sprite>, List<int>> setUp, int frames) where T : MonoBehaviour
        {
            EngineLoop.Reset();
            GameObject go = new GameObject("anim");
            go.AddComponent<Image>();
            List<Sprite> sprites = new List<Sprite>();
            for (int i = 0; i < 3; i++) sprites.Add(new Sprite());
            List<int> shown = new List<int>();
            T anim = go.AddComponent<T>();
            EngineLoop.Frame(0.11f);
            setUp(anim, sprites, shown);
            for (int i = 0; i < frames; i++) EngineLoop.Frame(0.11f);
            return shown;
        }

        [Fact]
        public void SpriteFramesLoopPingPongAndYoyoAtTheirFps()
        {
            // At 10 FPS each 0.11 s frame moves one sprite: Play first reports 1 and wraps to 0
            // after 2.
            Assert.Equal(new[] { 1, 2, 0, 1, 2 }, Run<UISpriteAnimation>((a, s, shown) =>
            {
                a.FPS = 10; a.Loop = true; a.SpriteFrames = s; a.curDelegete = shown.Add; a.Play();
            }, 5));
            // InitPingPong reports 0 itself, so five frames give six indices, and the direction
            // turns at each end.
            Assert.Equal(new[] { 0, 1, 2, 1, 0, 1 }, Run<UISpriteAnimation>((a, s, shown) =>
            {
                a.FPS = 10; a.Loop = true; a.SpriteFrames = s; a.curDelegete = shown.Add; a.InitPingPong();
            }, 5));
            // Yoyo turns at the ends like ping-pong, but Play does not report 0 first.
            Assert.Equal(new[] { 1, 2, 1, 0, 1 }, Run<UISpriteAnimationPro>((a, s, shown) =>
            {
                a.FPS = 10; a.Yoyo = true; a.SpriteFrames = s; a.curDelegete = shown.Add; a.Play();
            }, 5));
            // With one sprite a yoyo stays on index 0 every frame instead of leaving the range.
            Assert.Equal(new[] { 0, 0, 0 }, Run<UISpriteAnimationPro>((a, s, shown) =>
            {
                s.RemoveRange(1, 2);
                a.FPS = 10; a.Yoyo = true; a.SpriteFrames = s; a.curDelegete = shown.Add; a.Play();
            }, 3));
        }

        [Fact]
        public void GradientBandsSplitTheGlyphAtEachKeyTime()
        {
            EngineLoop.Reset();
            GameObject go = new GameObject("text");
            go.AddComponent<Text>();
            TextGradientColor g = go.AddComponent<TextGradientColor>();
            Color[] keys = { Color.red, Color.green, Color.blue, Color.white };
            // The quad below is 10 high, so key times 0, 0.25, 0.5 and 1 fall at y 10, 7.5, 5 and
            // 0, as listed in heights.
            g.gradientColor.colorKeys = new[] { new GradientColorKey(keys[0], 0f), new GradientColorKey(keys[1], 0.25f), new GradientColorKey(keys[2], 0.5f), new GradientColorKey(keys[3], 1f) };
            VertexHelper vh = new VertexHelper();
            foreach (Vector3 p in new[] { new Vector3(0, 10), new Vector3(10, 10), new Vector3(10, 0), new Vector3(0, 0) })
                vh.AddVert(new UIVertex { position = p });
            vh.AddTriangle(0, 1, 2);
            vh.AddTriangle(2, 3, 0);
            g.ModifyMesh(vh);
            List<UIVertex> stream = new List<UIVertex>();
            vh.GetUIVertexStream(stream);
            // 18 vertices: the two inner keys cut the quad into three bands, each two triangles of
            // three vertices.
            Assert.Equal(18, stream.Count);
            float[] heights = { 10f, 7.5f, 5f, 0f };
            for (int k = 0; k < keys.Length; k++)
            {
                // Each key colour must appear, and only at its own height, to three decimal
                // places.
                List<UIVertex> atKey = stream.FindAll(v => (Color)v.color == keys[k]);
                Assert.NotEmpty(atKey);
                Assert.All(atKey, v => Assert.Equal(heights[k], v.position.y, 3));
            }
        }

        /// <summary>
        /// Adds one to counter i each time the coroutine resumes, forever.
        /// </summary>
        static IEnumerator Count(int[] counter, int i)
        {
            while (true) { counter[i]++; yield return null; }
        }

        [Fact]
        public void CoroutinerStartsAndStopsCoroutinesFromPlainCode()
        {
            EngineLoop.Reset();
            int[] counts = new int[3];
            IEnumerator second = Count(counts, 1);
            // Three ways to start: StartEX, Start, and StartEX on the CoroutinerInstance found on
            // the Coroutiner object after the first start.
            Coroutines.Coroutiner.StartEX(second);
            Coroutines.Coroutiner.Start(Count(counts, 0));
            GameObject.Find("Coroutiner").GetComponent<CoroutinerInstance>().StartEX(Count(counts, 2));
            for (int i = 0; i < 3; i++) EngineLoop.Frame(0.1f);
            // Each counter reaches 4 after three frames: one step when started plus one per frame.
            Assert.Equal(new[] { 4, 4, 4 }, counts);
            Coroutines.Coroutiner.StopEX(second);
            for (int i = 0; i < 3; i++) EngineLoop.Frame(0.1f);
            // StopEX with the same enumerator stops only that coroutine, so counter 1 stays at 4
            // while the others reach 7.
            Assert.Equal(new[] { 7, 4, 7 }, counts);
        }

        [Fact]
        public void ChipsSwitchShowsItsListOnlyForAChipsAccount()
        {
            EngineLoop.Reset();
            // A new directory for each run, so nothing saved under an earlier path is read back.
            Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + System.Guid.NewGuid().ToString("N"));
            string[] spec = { "SpecialForUI.UISpecialChangeScp", "m_ShowLst[1]", "m_HideLst[1]" };
            GameObject before = PrefabFactory.Build("switch", spec, false);
            EngineLoop.Frame(0.1f);
            Assert.False(before.transform.Find("m_ShowLst[0]").gameObject.activeSelf);
            Assert.True(before.transform.Find("m_HideLst[0]").gameObject.activeSelf);
            // The switch reads the coin mode when it is built: before chips mode its hide list is
            // active, after it its show list.
            PlayerPrefs.SetInt(GameConst.KEY_COIN_MODE, GameConst.COIN_MODE_CHIPS);
            GameObject chips = PrefabFactory.Build("switch", spec, false);
            EngineLoop.Frame(0.1f);
            Assert.True(chips.transform.Find("m_ShowLst[0]").gameObject.activeSelf);
            Assert.False(chips.transform.Find("m_HideLst[0]").gameObject.activeSelf);
        }

        [Fact]
        public void AVerticalListOfTwoColumnsSpacesThemOverItsWidth()
        {
            EngineLoop.Reset();
            // Four items in two columns on a vertical list; on a 400-wide rect each column is 200
            // wide, so each item's x sits 100 from the centre.
            GameObject list = PrefabFactory.Build("GameList", new[] { "InfiniteLoopViewForMultiline", "4/InfiniteLoopViewItem", "5/InfiniteLoopViewItem", "6/InfiniteLoopViewItem", "7/InfiniteLoopViewItem", ".m_iConstraintCount=2", ".m_enSliderFace=Vertical" }, false);
            list.GetComponent<RectTransform>().sizeDelta = new Vector2(400f, 100f);
            for (int i = 0; i < 3; i++) EngineLoop.Frame(0.1f);
            foreach (string item in new[] { "4", "5", "6", "7" })
                Assert.Equal(100f, Mathf.Abs(list.transform.Find(item).localPosition.x), 3);
        }
    }
}
