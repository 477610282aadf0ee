using UnityEngine;
using Xunit;

public class JobTests {
	[Fact]
	public void vignette_goes_from_color1_to_color2_and_back() {
		Game.load("scene");
		var material = Game.find<Renderer>("vignette").material;
		Engine.run(0.02f);
		var start = material.color;
		Engine.run(3);
		Assert.Equal(1 - start.r, material.color.r, 2);
		Assert.Equal(1 - start.b, material.color.b, 2);
		Engine.run(3);
		Assert.Equal(start.r, material.color.r, 2);
		Assert.Equal(1, material.color.r + material.color.b, 2);
	}
}
