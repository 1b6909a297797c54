/*
 * Preloads pooled objects before battle: the worker, nine unit and nine hero characters, the
 * stage's enemies, ghosts and damage text. Sound effects are muted during loading and then set
 * back to the saved setting.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameScene_Data : MonoBehaviour {

	public static void Loading() {
		bool bSfxSet = Manager.Get_Data_Manager().m_bSFX.Get_Bool();
		// 깜빡임 방지를 위해 오디오 끈다
		Manager.Get_Audio_Manager().SFX_ON_OFF(false);

		Worker();
		Unit();
		Hero();
		Enemy();
		Ghost();
		DamageText();

		Manager.Get_Audio_Manager().SFX_ON_OFF( bSfxSet );
	}

	private static void Worker() {
		CharacterPooling(Data_Manager.m_iWorkerIndex);
	}

	private static void Unit() {
		for(int i = 0; i < 9; i++)
		{
			// Unit ids run from 32010 to 32090 in steps of 10; heroes below do the same from
			// 33010.
			CharacterPooling(32010 + ( i * 10 ));
		}
	}
	
	private static void Hero() {
		for(int i = 0; i < 9; i++)
		{
			CharacterPooling(33010 + ( i * 10 ));
		}
	}
	
	private static void Ghost() {
		Pool_Manager.PoolingObject("PreFab/Character/ghost_cat", 15 );
		Pool_Manager.PoolingObject("PreFab/Character/ghost_enemy", 15 );
		Pool_Manager.PrevCreateObject("PreFab/Character/ghost_hero");
		Pool_Manager.PrevCreateObject("PreFab/Character/ghost_boss");
	}
	
	private static void DamageText() {
		Pool_Manager.PoolingObject("PreFab/Effect/DamageTextEffect", 15 );
	}

	/// <summary>
	/// Walks the stage's five wave slots, skipping ids that aren't positive, and each wave's five
	/// monsters, skipping index 0. The list makes sure each monster type is pooled only once across
	/// all waves.
	/// </summary>
	private static void Enemy() {
		CSV_STAGE_DATA CurrentStageData = CSV_Manager.Stage_Data(Manager.Get_Data_Manager().m_iPlayStage);
		List<int> ListCharIdx = new List<int>();
		for(int i = 0; i < 5; ++i) {
			if( !(CurrentStageData.iAttackWaveIndexes[i] > 0 )) {
				continue;
			}
			CSV_WAVE_DATA WaveData = CSV_Manager.Wave_Data( CurrentStageData.iAttackWaveIndexes[i] );
			for( int j = 0; j < 5; j++ ) {
				if(WaveData.monsters[j].nIndex == 0) {
					continue;
				}
				if(!ListCharIdx.Contains(WaveData.monsters[j].nIndex)) {
					ListCharIdx.Add(WaveData.monsters[j].nIndex);
					CharacterPooling(WaveData.monsters[j].nIndex);
				}
			}
		}
	}
	
	/// <summary>
	/// Preloads the character prefab, plus 15 hit effects when the damage type is non-zero and 15
	/// projectile effects unless the projectile name is "~".
	/// </summary>
	private static void CharacterPooling(int iIndex) {
		CSV_CHAR_DATA charData = CSV_Manager.Char_Data(iIndex);
		Pool_Manager.PrevCreateObject("PreFab/Character/" + charData.szTextureName);
		if(charData.iDamageType != 0) {
			Pool_Manager.PoolingObject("PreFab/Effect/hit_" + charData.iDamageType , 15);
		}
		if(charData.szProjTextureName != "~") {
			Pool_Manager.PoolingObject("PreFab/Effect/" + charData.szProjTextureName, 15);
		}
	}
}
