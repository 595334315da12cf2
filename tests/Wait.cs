using System;
using System.Threading;

namespace Torrimex.Navsuite.Tests
{
  /// <summary>
  /// Polls every 50 ms up to 100 times and never fails, so each caller asserts the condition again.
  /// </summary>
  static class Wait
  {
    // Waits up to five seconds for what a timer does
    public static void For(Func<bool> condition)
      { for (int i = 0; i < 100 && !condition(); i++) Thread.Sleep(50); }
  }
}
