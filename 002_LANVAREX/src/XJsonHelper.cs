/*
 * Wraps JsonFx reading and writing so that any exception is written to Console.Out and turned into
 * default(T), null or an empty string.
 */
using UnityEngine;
using JsonFx.Json;
using System;

public class XJsonHelper {
    public XJsonHelper() {

    }

    public static T Deserialize<T>(string value) {
        try {
            return JsonReader.Deserialize<T>(value);
        } catch(Exception e) {
            Console.Out.Write(e.Message);
        }

        return default(T);
    }

    public static object Serialize(string value, Type type) {
        try {
            // Parses the JSON text into an object of the given runtime type, an untyped form of
            // Deserialize.
            return JsonReader.Deserialize(value, type);
        } catch(Exception e) {
            Console.Out.Write(e.Message);
        }

        return null;
    }

    public static string Serialize(object obj) {
        try {
            return JsonWriter.Serialize(obj);
        } catch (Exception e) {
            Console.Out.Write(e.Message);
        }

        return string.Empty;
    }
}
