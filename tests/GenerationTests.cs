using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GenerationTests
{
	[Fact]
	public void Placeholder()
	{
		Random.InitState(1);
		ExampleScene.Load(new string[0]);
		ExampleScene.RunUntilGenerated();
		Assert.NotNull(GameObject.Find("Stairs Down"));
	}
}
