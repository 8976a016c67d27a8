using UnityEngine;
using Xunit;

// The stand-in's engine is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class EngineTest
{
    protected EngineTest() => Engine.Reset();
}
