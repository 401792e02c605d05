/*
 * Tests single action tasks run against a Blackboard. Each test binds task fields either to fixed
 * values or, through Bound, to blackboard variables by name. It calls Execute once, then checks
 * the written variables, the success flags and the summaryInfo text. RotateBall is checked instead
 * by playing frames.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class TaskTests
{
    /// <summary>
    /// A variable with a name reads from and writes to the blackboard entry of that name.
    /// ComposeVector's x below reads 1 from "x", while an unnamed one with a value set uses that
    /// value.
    /// </summary>
    private static T Bound<T>(string name) where T : BBVariable, new()
    {
        T variable = new T();
        variable.name = name;
        return variable;
    }

    [Fact]
    public void ComposeVectorSavesTheThreeFloats()
    {
        Blackboard bb = new Blackboard();
        bb.SetValue("x", 1f);
        ComposeVector task = new ComposeVector();
        task.x = Bound<BBFloat>("x");
        task.y = new BBFloat();
        task.y.value = 2f;
        task.z = new BBFloat();
        task.z.value = 3f;
        task.saveAs.name = "v";

        task.Execute(bb);

        Assert.Equal(new Vector3(1f, 2f, 3f), bb.GetValue<Vector3>("v"));
        Assert.True(task.isEnded && task.isSuccess);
        // The summary names a bound variable with a $ prefix.
        Assert.Equal("New Vector as $v", task.summaryInfo);
    }

    [Fact]
    public void DecomposeVectorWritesEachAxis()
    {
        Blackboard bb = new Blackboard();
        DecomposeVector task = new DecomposeVector();
        task.targetVector = new BBVector();
        task.targetVector.value = new Vector3(1f, 2f, 3f);
        task.x.name = "a";
        task.y.name = "b";
        task.z.name = "c";

        task.Execute(bb);

        Assert.Equal(new float[] { 1f, 2f, 3f }, new float[] { bb.GetValue<float>("a"), bb.GetValue<float>("b"), bb.GetValue<float>("c") });
        Assert.True(task.isEnded && task.isSuccess);
        Assert.Equal("Decompose Vector (1.0, 2.0, 3.0)", task.summaryInfo);
    }

    [Fact]
    public void SetTasksCopyBIntoA()
    {
        GameObject go = new GameObject("Thing");
        Blackboard bb = new Blackboard();
        bb.SetValue("component", go.transform);
        bb.SetValue("gameObject", go);
        bb.SetValue("list", new List<GameObject>() { go });
        bb.SetValue("string", "text");
        bb.SetValue("vector", new Vector3(4f, 5f, 6f));

        SetComponent setComponent = new SetComponent();
        setComponent.valueB = Bound<BBComponent>("component");
        setComponent.valueA.name = "component2";
        SetGameObject setGameObject = new SetGameObject();
        setGameObject.valueB = Bound<BBGameObject>("gameObject");
        setGameObject.valueA.name = "gameObject2";
        SetGameObjectList setList = new SetGameObjectList();
        setList.valueB = Bound<BBGameObjectList>("list");
        setList.valueA.name = "list2";
        SetString setString = new SetString();
        setString.stringB = Bound<BBString>("string");
        setString.stringA.name = "string2";
        SetVector3 setVector = new SetVector3();
        setVector.valueB = Bound<BBVector>("vector");
        setVector.valueA.name = "vector2";

        foreach (ActionTask task in new ActionTask[] { setComponent, setGameObject, setList, setString, setVector })
        {
            task.Execute(bb);
            Assert.True(task.isEnded && task.isSuccess);
        }

        Assert.Same(go.transform, bb.GetValue<Component>("component2"));
        Assert.Same(go, bb.GetValue<GameObject>("gameObject2"));
        // Assert.Same shows that the list is shared, not copied: both names hold the same list
        // object.
        Assert.Same(bb.GetValue<List<GameObject>>("list"), bb.GetValue<List<GameObject>>("list2"));
        Assert.Equal("text", bb.GetValue<string>("string2"));
        Assert.Equal(new Vector3(4f, 5f, 6f), bb.GetValue<Vector3>("vector2"));
        Assert.Equal("Set $string2 = $string", setString.summaryInfo);
    }

    [Fact]
    public void SetFloatRandomStaysWithinMinAndMax()
    {
        Blackboard bb = new Blackboard();
        bb.SetValue("max", 3f);
        SetFloatRandom task = new SetFloatRandom();
        task.minValue = new BBFloat();
        task.minValue.value = 1f;
        task.maxValue = Bound<BBFloat>("max");
        task.setValue.name = "r";
        // No Scene.Reset runs here, so the draws are not seeded. The check only needs more than
        // 100 distinct values out of 200.
        HashSet<float> seen = new HashSet<float>();

        for (int i = 0; i < 200; i++)
        {
            task.Execute(bb);
            float r = bb.GetValue<float>("r");
            Assert.InRange(r, 1f, 3f);
            seen.Add(r);
        }

        Assert.True(seen.Count > 100);
        Assert.True(task.isEnded && task.isSuccess);
        // A fixed min shows as its value, 1, while the bound max shows as $max.
        Assert.Equal("Set $r Random(1, $max)", task.summaryInfo);
    }

    [Fact]
    public void SetFloatWithAlgorithmDoublesB()
    {
        Blackboard bb = new Blackboard();
        bb.SetValue("b", 3.5f);
        SetFloatWithAlgorithm task = new SetFloatWithAlgorithm();
        task.valueA.name = "a";
        task.valueB.name = "b";

        task.Execute(bb);

        // B = 3.5 gives A = 7.
        Assert.Equal(7f, bb.GetValue<float>("a"));
        Assert.True(task.isEnded && task.isSuccess);
    }

    [Fact]
    public void RotateBallSpinsOnYOrOnX()
    {
        // Reset clears the host scene before RotateBall is played through UnityHost frames.
        Scene.Reset();
        RotateBall onY = new GameObject("BallY").AddComponent<RotateBall>();
        onY.addAmount = 90f;
        RotateBall onX = new GameObject("BallX").AddComponent<RotateBall>();
        onX.addAmount = 90f;
        onX.axis = true;
        onX.transform.localEulerAngles = new Vector3(10f, 20f, 0f);

        // Two frames of 0.5 s at an addAmount of 90 add 90 degrees. OnY goes from 0 to 90 on y.
        // OnX, with axis set, goes from 10 to 100 on x while y stays at 20.
        Scene.Play(2, 0.5f);

        Assert.Equal(new Vector3(0f, 90f, 0f), onY.transform.localEulerAngles);
        Assert.Equal(new Vector3(100f, 20f, 0f), onX.transform.localEulerAngles);
    }
}
