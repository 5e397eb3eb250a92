// Unity motorunun Debug sınıfı yerine geçen basit taklit: mesajları standart hataya yazar.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void LogError(string message) => Console.Error.WriteLine(message);
        public static void LogWarning(string message) => Console.Error.WriteLine(message);
    }
}
