using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class Scratch
{
	readonly ITestOutputHelper o;
	public Scratch(ITestOutputHelper o) { this.o = o; }

	[Theory]
	[InlineData(1)]
	[InlineData(3)]
	[InlineData(10)]
	public void Debug_(int level)
	{
		Session s = new Session();
		s.Play(level);
		for (int i = 0; i < 40; i++)
		{
			s.Run("hold fire_btn 30");
			if (i % 4 == 0) o.WriteLine(Time.time + " killed " + GameManager.soldier_killed + " soldiers " + s.Tagged("enemy_soldier").Length + " enemies " + string.Join(",", s.Tagged("Enemy").Select(e => e.name + e.transform.position)) + " heli " + GameManager.heli_destroyed + " hum " + GameManager.humvee_destroyed + " health " + s.Screen().Split('\n').FirstOrDefault(l => l.Contains("(1040, 0")));
			if (s.Drawn("game_won_bg") || s.Drawn("game_lost_bg")) break;
		}
		o.WriteLine(s.Screen());
		o.WriteLine(Game.Run("prefs"));
		o.WriteLine(s.Log().Split('\n').Where(l => !l.StartsWith("Touch")).Aggregate("", (a, b) => a + "\n" + b));
	}
}
