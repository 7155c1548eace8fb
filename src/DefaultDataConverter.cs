/// <summary>
/// Copies public field values between two objects by matching field names through reflection.
/// ToData fills its first argument from the second and returns it; FromData copies the first
/// argument's fields into the second; FromDataStruct does the same as FromData but boxes the target
/// and returns the unboxed result, so the caller receives a struct target carrying the new values.
/// The field list always comes from the first argument's type, so each of its public fields must
/// exist under the same name, with an assignable type, on the other object. The skip overloads
/// leave out the one field whose name matches exactly.
/// </summary>
public class DefaultDataConverter
{
    public static T ToData<T, U>(T data, U obj)
    {
        var fields = data.GetType().GetFields();
        foreach (var field in fields)
        {
            data.GetType().GetField(field.Name).SetValue(data, obj.GetType().GetField(field.Name).GetValue(obj));
        }
        return data;
    }

    public static T ToData<T, U>(T data, U obj, string skip)
    {
        var fields = data.GetType().GetFields();
        foreach (var field in fields)
        {
            if (field.Name == skip) continue;

            var value = obj.GetType().GetField(field.Name).GetValue(obj);
            data.GetType().GetField(field.Name).SetValue(data, value);
        }
        return data;
    }

    public static void FromData<T, U>(T data, U obj)
    {
        var fields = data.GetType().GetFields();
        foreach (var field in fields)
        {
            obj.GetType().GetField(field.Name).SetValue(obj, data.GetType().GetField(field.Name).GetValue(data));
        }
    }

    public static void FromData<T, U>(T data, U obj, string skip)
    {
        var fields = data.GetType().GetFields();
        foreach (var field in fields)
        {
            if (field.Name == skip) continue;

            var value = data.GetType().GetField(field.Name).GetValue(data);
            obj.GetType().GetField(field.Name).SetValue(obj, value);
        }
    }

    public static U FromDataStruct<T, U>(T data, U obj)
    {
        var fields = data.GetType().GetFields();
        foreach (var field in fields)
        {
            var value = data.GetType().GetField(field.Name).GetValue(data);
            object structObj = obj;
            structObj.GetType().GetField(field.Name).SetValue(structObj, value);
            obj = (U)structObj;
        }
        return obj;
    }

    public static U FromDataStruct<T, U>(T data, U obj, string skip)
    {
        var fields = data.GetType().GetFields();
        object structObj = obj;
        foreach (var field in fields)
        {
            if (field.Name == skip) continue;

            var value = data.GetType().GetField(field.Name).GetValue(data);
            structObj.GetType().GetField(field.Name).SetValue(structObj, value);
            obj = (U)structObj;
        }
        return obj;
    }
}
