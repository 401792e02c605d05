// A plain stand-in for the behaviour-tree library (NodeCanvas) whose action tasks the game extends,
// not the library itself: a task run once on a blackboard, as the tree runs it, and the blackboard
// variables the tasks read and write.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public abstract class ActionTask
{
    public bool isEnded;
    public bool isSuccess;

    protected virtual string info
    {
        get { return GetType().Name; }
    }

    /// <summary>
    /// The summary that the tree shows for this task.
    /// </summary>
    public string summaryInfo
    {
        get { return info; }
    }

    protected abstract void OnExecute();

    protected void EndAction()
    {
        EndAction(true);
    }

    protected void EndAction(bool success)
    {
        isEnded = true;
        isSuccess = success;
    }

    /// <summary>
    /// Binds the task's variables to the blackboard, then executes it.
    /// </summary>
    public void Execute(Blackboard blackboard)
    {
        foreach (FieldInfo field in GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
        {
            BBVariable variable = field.GetValue(this) as BBVariable;
            if (variable != null)
            {
                variable.blackboard = blackboard;
            }
        }

        isEnded = false;
        OnExecute();
    }
}

public class Blackboard
{
    private Dictionary<string, object> variables = new Dictionary<string, object>();

    public T GetValue<T>(string name)
    {
        object value;
        if (variables.TryGetValue(name, out value))
        {
            return (T)value;
        }
        return default(T);
    }

    public void SetValue(string name, object value)
    {
        variables[name] = value;
    }
}

public abstract class BBVariable
{
    public bool blackboardOnly;

    /// <summary>
    /// The blackboard variable this one is bound to; empty for a literal.
    /// </summary>
    public string name;

    public Blackboard blackboard;

    protected bool isBound
    {
        get { return blackboard != null && !string.IsNullOrEmpty(name); }
    }
}

public class BBVariable<T> : BBVariable
{
    private T literal;

    public T value
    {
        get { return isBound ? blackboard.GetValue<T>(name) : literal; }
        set
        {
            if (isBound)
            {
                blackboard.SetValue(name, value);
            }
            else
            {
                literal = value;
            }
        }
    }

    public override string ToString()
    {
        if (!string.IsNullOrEmpty(name))
        {
            return "$" + name;
        }
        return literal == null ? "null" : literal.ToString();
    }
}

public class BBFloat : BBVariable<float>
{
}

public class BBVector : BBVariable<Vector3>
{
}

public class BBString : BBVariable<string>
{
}

public class BBGameObject : BBVariable<GameObject>
{
}

public class BBComponent : BBVariable<Component>
{
}

public class BBGameObjectList : BBVariable<List<GameObject>>
{
}
