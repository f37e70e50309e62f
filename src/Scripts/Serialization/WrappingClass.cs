using System.Collections.Generic;

[System.Serializable]
public class WrappingClass {
    public List<int> ToWrap; // The data you want to wrap in an object
}
