/*
 * Declares a class whose only member is a parameterless constructor with an empty body.
 */
using System.Xml.Serialization;
using UnityEngine;

public class DataConverter
{

    public DataConverter()
    { }

} // class end
