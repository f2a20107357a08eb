using UnityEngine;
using Xunit;
using static RuleScene;

public class BuffManagerTests
{
	WizardHealthController aki, enemy;
	BuffManager buffs;

	// Two wizards (mana rate 10, think delay 1) and the referee's buff manager, after the first frame.
	void Duel()
	{
		Load(() =>
		{
			Referee();
			aki = Wizard("Aki", "Player", new Vector3(-3, 0, 0));
			enemy = Wizard("Enemy", "Enemy", new Vector3(3, 0, 0));
		});
		buffs = GameReferee.GetManager<BuffManager>();
	}

	[Fact]
	public void ABuffAttachesTicksEachStepAndDetachesWhenComplete()
	{
		Duel();
		ManaRegenBuff buff = new ManaRegenBuff(5, 0.5f, false, aki.gameObject);
		buffs.AddBuff(buff);
		Assert.Equal(15, aki.manaRate);
		Run(0.3f);
		Assert.InRange(buff.Duration, 0.19f, 0.21f);
		Assert.Equal(15, aki.manaRate);
		Run(0.3f);
		Assert.True(buff.Complete);
		Assert.Equal(10, aki.manaRate);
		Assert.False(buffs.CheckPurge(aki.gameObject));
	}

	[Fact]
	public void ANonStackableBuffReplacesOnlyTheSameTypeOnTheSameTarget()
	{
		Duel();
		buffs.AddBuff(new ManaRegenBuff(5, 1, false, aki.gameObject));
		buffs.AddBuff(new AIThinkDelayModifierBuff(0.5f, 1, false, aki.gameObject));
		buffs.AddBuff(new ManaRegenBuff(3, 1, false, enemy.gameObject));
		buffs.AddBuff(new ManaRegenBuff(7, 1, false, aki.gameObject));
		Assert.Equal(17, aki.manaRate);
		Assert.Equal(1.5f, aki.AIThinkDelayModifier);
		Assert.Equal(13, enemy.manaRate);
		buffs.AddBuff(new ManaRegenBuff(2, 1, true, aki.gameObject));
		Assert.Equal(19, aki.manaRate);
		// The replaced buff was detached once and is not detached again when the others end.
		Run(1.2f);
		Assert.Equal(10, aki.manaRate);
		Assert.Equal(1, aki.AIThinkDelayModifier);
		Assert.Equal(10, enemy.manaRate);
	}

	[Fact]
	public void RemoveAvatarBuffsDetachesOnlyThatTargetsBuffsAndCheckPurgeSeesIt()
	{
		Duel();
		buffs.AddBuff(new ManaRegenBuff(5, 1, true, aki.gameObject));
		buffs.AddBuff(new ManaRegenBuff(5, 1, true, aki.gameObject));
		buffs.AddBuff(new ManaRegenBuff(3, 1, false, enemy.gameObject));
		Assert.True(buffs.CheckPurge(aki.gameObject));
		buffs.RemoveAvatarBuffs(aki.gameObject);
		Assert.False(buffs.CheckPurge(aki.gameObject));
		Assert.True(buffs.CheckPurge(enemy.gameObject));
		Assert.Equal(10, aki.manaRate);
		Assert.Equal(13, enemy.manaRate);
		// Purged buffs no longer tick, so their end does not detach them a second time.
		Run(1.2f);
		Assert.Equal(10, aki.manaRate);
		Assert.Equal(10, enemy.manaRate);
		Assert.False(buffs.CheckPurge(enemy.gameObject));
	}
}
