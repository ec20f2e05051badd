/*
 * Builds three demo scenes in code, one static method each, which Program registers with
 * PlayerLoop under the names benchy, tmpro and effects. Each method creates named objects through
 * SceneBuilder's Obj, Add, Image and Button helpers. It fills the added components' public fields
 * directly and binds buttons to component methods or lambdas. No method keeps state between calls,
 * so each call builds a fresh set of objects, and the scenes share nothing with one another.
 */
using System.Collections.Generic;
using TMPro;
using TMPro.Examples;
using UnityEngine;
using UnityEngine.UI;
using static SceneBuilder;

/// <summary>
/// The Benchy examples scene, the TextMeshPro examples scene and the effects scene.
/// </summary>
public static class OtherScenes
{
    /// <summary>
    /// Each benchmark example component gets its own object. The four widgets are then spread over
    /// the four screen corners, and each is given new default GUIStyle objects for its style
    /// fields.
    /// </summary>
    public static void BuildBenchy()
    {
        // B and C call the shared method of the A on their own object.
        var manual = Obj("ManualTestSharedCalls");
        manual.AddComponent<ManualTestSharedCallsA>();
        manual.AddComponent<ManualTestSharedCallsB>();
        manual.AddComponent<ManualTestSharedCallsC>();
        var calls = Obj("CallsFromAnotherClass");
        calls.AddComponent<CallsFromAnotherClassA>();
        calls.AddComponent<CallsFromAnotherClassB>();
        calls.AddComponent<CallsFromAnotherClassC>();
        Add<BaseClassExampleMethodOverridingB>("BaseClassExample");
        // Add returns the component, so MonoBasedClass.link is set to the TestMethod on a separate
        // object named link.
        Add<MonoBasedClass>("MonoBasedClass").link = Add<TestMethod>("link");
        Add<EnumTest>("EnumTest");
        Add<OverviewExample>("OverviewExample");
        Add<BenchmarkExample>("BenchmarkExample");
        var overview = Add<BenchyOverviewWidget>("BenchyOverviewWidget");
        overview.Location = BenchyRuntime.Location.TopLeft;
        overview.HeadingStyle = new GUIStyle();
        overview.DetailStyle = new GUIStyle();
        var benchmark = Add<BenchyBenchmarkWidget>("BenchyBenchmarkWidget");
        benchmark.Location = BenchyRuntime.Location.TopRight;
        benchmark.DetailStyle = new GUIStyle();
        var onDevice = Add<BenchyOnDeviceWidget>("BenchyOnDeviceWidget");
        onDevice.Location = BenchyRuntime.Location.BottomLeft;
        onDevice.DetailStyle = new GUIStyle();
        var exportPath = Add<BenchyExportPathWidget>("BenchyExportPathWidget");
        exportPath.Location = BenchyRuntime.Location.BottomRight;
        exportPath.DetailStyle = new GUIStyle();
    }

    public static void BuildTmpro()
    {
        // The two Benchmark03 objects differ only by SpawnType, 0 and 1, and only the one set to 1
        // also receives a newly created Font in TheFont.
        Add<Benchmark03>("Benchmark03_TextMeshPro").SpawnType = 0;
        var textMesh = Add<Benchmark03>("Benchmark03_TextMesh");
        textMesh.SpawnType = 1;
        textMesh.TheFont = new Font("Placeholder");
        var test = Add<TestTMPScript>("TestTMPScript");
        // text1 is a TextMeshProUGUI child of the test object, and the button beside it is bound
        // to ChangeText of that same component.
        test.text1 = Add<TextMeshProUGUI>("text1", test.gameObject);
        Button("ChangeText_btn", test.gameObject, test.ChangeText);
    }

    public static void BuildEffects()
    {
        // Rainbow2 from Start; the button swaps it for Rainbow, so that the two do not both set
        // the colour. The second one also changes colour each step while active.
        var blinker = Add<Blinker>("Blinker");
        blinker.targetImage = Image("targetImage", blinker.gameObject);
        // Listeners run in the order given, so StopAllCoroutines ends the running coroutine before
        // Rainbow starts. In the reverse order the new Rainbow would be stopped at once, since
        // StopAllCoroutines stops every coroutine of that component.
        Button("Rainbow_btn", blinker.gameObject, blinker.StopAllCoroutines, () => blinker.StartCoroutine(blinker.Rainbow()));
        var activeBlinker = Add<Blinker>("ActiveBlinker");
        activeBlinker.targetImage = Image("activeTargetImage", activeBlinker.gameObject);
        activeBlinker.changeColorOnActive = true;

        var rotation = Add<RotationAnimation>("RotationAnimation");
        // rotationShow is the RotationAnimation's own object, while rotationObject is a separate
        // child transform.
        rotation.rotationShow = rotation.gameObject;
        rotation.rotationObject = Obj("rotationObject", rotation.gameObject).transform;
        rotation.step_Rotation = 0.5f;
        rotation.speed_Rotation = 2f;
        rotation.rotateOnActive = true;
        Button("ShowRotationEffect_btn", rotation.gameObject, rotation.ShowRotationEffect);

        var up = Add<Up_Animating>("Up_Animating");
        // Hidden until the first Animate_Up, which flips its visibility.
        up.anim_image = Image("anim_image", up.gameObject);
        up.anim_image.enabled = false;
        up.anim_obj = up.anim_image.gameObject;
        up.anim_Speed = 0.5f;
        up.step_up = 50f;
        Button("Animate_Up_btn", up.gameObject, up.Animate_Up);

        // 14 placeholder prefabs, active themselves (so are their copies) under an inactive holder,
        // as prefabs are outside the scene.
        var parallax = Add<ParallaxMoving>("ParallaxMoving");
        parallax.speed = 100f;
        // The array size and the loop bound are both 14. Changing one alone either leaves null
        // entries or indexes past the array's end.
        parallax.objMovingCollection = new GameObject[14];
        var prefabs = Obj("Prefabs", parallax.gameObject, false);
        for (int i = 0; i < 14; i++)
            parallax.objMovingCollection[i] = Image("Star" + i, prefabs).gameObject;
        parallax.parObj = Obj("parObj", parallax.gameObject);
        parallax.revObj = Obj("revObj", parallax.gameObject);
        // Only revObj is moved, to y 600, while parObj stays at the origin.
        parallax.revObj.transform.position = new Vector3(0, 600);

        var grid = Obj("DynamicGrid");
        // The RectTransform gives the grid an 800 by 600 area, and DynamicGrid then gets 4 columns
        // and 3 rows.
        grid.AddComponent<RectTransform>().sizeDelta = new Vector2(800, 600);
        grid.AddComponent<GridLayoutGroup>();
        var dynamicGrid = grid.AddComponent<DynamicGrid>();
        dynamicGrid.col = 4;
        dynamicGrid.row = 3;

        Add<Rotater>("Rotater").RotationPerSecond = new Vector3(0, 0, 90);
        Add<SampleControl>("SampleControl").gameOverMenuAnimator = Add<Animator>("gameOverMenuAnimator");
        Add<SShot>("SShot");
        var changeScene = Add<ChangeScene>("ChangeScene");
        // ChangeScene.LoadScene is called once with a scene name and once with build index 0.
        Button("LoadSlot_btn", changeScene.gameObject, () => changeScene.LoadScene("slot"));
        Button("LoadScene0_btn", changeScene.gameObject, () => changeScene.LoadScene(0));
        Button("Quit_btn", changeScene.gameObject, changeScene.Quit);
    }
}
