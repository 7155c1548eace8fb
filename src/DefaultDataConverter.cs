/// <summary>
/// Copies public fields by name between a data object and a live object using reflection.
/// </summary>
public class DefaultDataConverter
{
    public static T ToData<T, U>(T data, U obj)
    {
        // Fields come from the data type, so every one of them must exist with the same name on
        // the other object; otherwise GetField returns null and the call throws.
        var myType = data.GetType().GetFields();
        foreach (var prop in myType)
        {
            data.GetType().GetField(prop.Name).SetValue(data, obj.GetType().GetField(prop.Name).GetValue(obj));
        }
        return data;
    }

    public static T ToData<T, U>(T data, U obj, string skip)
    {
        var myType = data.GetType().GetFields();
        foreach (var prop in myType)
        {
            // The skip overloads leave out one field, chosen by name.
            if (prop.Name == skip) continue;

            var myObj = obj.GetType().GetField(prop.Name).GetValue(obj);
            data.GetType().GetField(prop.Name).SetValue(data, myObj);
        }
        return data;
    }

    public static void FromData<T, U>(T data, U obj)
    {
        var myType = data.GetType().GetFields();
        foreach (var prop in myType)
        {
            obj.GetType().GetField(prop.Name).SetValue(obj, data.GetType().GetField(prop.Name).GetValue(data));
        }
    }

    public static void FromData<T, U>(T data, U obj, string skip)
    {
        var myType = data.GetType().GetFields();
        foreach (var prop in myType)
        {
            if (prop.Name == skip) continue;

            var myObj = data.GetType().GetField(prop.Name).GetValue(data);
            obj.GetType().GetField(prop.Name).SetValue(obj, myObj);
        }
    }

    /// <summary>
    /// A struct is copied when passed, so each field is set on a boxed copy and the result is
    /// returned; the caller has to use the return value.
    /// </summary>
    public static U FromDataStruct<T, U>(T data, U obj)
    {
        var myType = data.GetType().GetFields();
        foreach (var prop in myType)
        {
            var myObj = data.GetType().GetField(prop.Name).GetValue(data);
            object structObj = obj;
            structObj.GetType().GetField(prop.Name).SetValue(structObj, myObj);
            obj = (U)structObj;
        }
        return obj;
    }

    public static U FromDataStruct<T, U>(T data, U obj, string skip)
    {
        var myType = data.GetType().GetFields();
        // Boxes once and then sets every field on that same box.
        object structObj = obj;
        foreach (var prop in myType)
        {
            if (prop.Name == skip) continue;

            var myObj = data.GetType().GetField(prop.Name).GetValue(data);
            structObj.GetType().GetField(prop.Name).SetValue(structObj, myObj);
            obj = (U)structObj;
        }
        return obj;
    }
}
