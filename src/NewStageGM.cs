using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using GameDataEditor;
using CodeStage.AntiCheat.Common;
using DG.Tweening;

public partial class NewStageGM : MonoBehaviour {

	protected string _thisTag = "[NewStageGM]";

	public Camera Effect_Camera;

	/// <summary>
	/// This is static, so the value is shared by every instance and survives scene reloads until
	/// something resets it.
	/// </summary>
	[NonSerialized] public static CodeStage.AntiCheat.ObscuredTypes.ObscuredBool _isMobile = false;
	public GameObject MessagePanel;
	public GameObject ConnectKillMessagePanel;
	
	public UILabel MessageLB;				//일반 메세지 전시 라벨 UI
	public UILabel ConnectKillMessageLB;	//킬 메세지 전시 라인 UI
	
	public UILabel PlayerLvLB;				//플에이어 레벨
	public UILabel PlayerNameLB;			//플레이어 이름
	public UISprite PlayerImg;				//플레이어 이미지
	public UISprite JoyCharImg;				//조이스틱 이미지
	public UILabel PlayerHPLB;				//플레이어 Hp
	public UISprite PlayerHPFG;				//플레이어 HP 게이지
	public UILabel PlayerExpLB;				//플레이어 경험치
	public UISprite PlayerExpFG;			//플레이어 경험치 게이지
	
	public UILabel BattlePlayerLvLB;		//배틀 플에이어 레벨
	public UILabel BattlePlayerNameLB;		//배틀 플레이어 이름
	public UISprite BattlePlayerImg;		//배틀 플레이어 이미지
	public UILabel BattlePlayerHPLB;		//배틀 플레이어 HP
	public UISprite BattlePlayerHPFG;		//배틀 플레이어 HP 게이지
	public UILabel BattlePlayerExpLB;		//배틀 플레이어 경험치
	public UISprite BattlePlayerExpFG;		//배틀 플레이어 경험치 게이지

	public UILabel StageInfoLB;				//스테이지 정보 출력(방깨짐방지용)

	public GameObject LoadingPanel;

	public Transform PlayerObj;				//플레이어 오브젝트 위치
	public Transform BattlePlayerObj;		//배틀 플레이어 오브젝트 위치

	//몬스터 생성관련
	public GameObject[] EnemyObjs;			//1,2,3구간 몬스터 저장 GameObject 배열

	/// <summary>
	/// There is one spawn-point array for each of the three stage sections. Section 1 uses this
	/// array, section 2 uses EnemyPosition02 and section 3 uses EnemyPosition03.
	/// </summary>
	public Transform[] EnemyPosition01;		//1구간 몬스터 출력 위치 Transform 배열
	public Transform[] EnemyPosition02;		//2구간 몬스터 출력 위치 Transform 배열
	public Transform[] EnemyPosition03;		//3구간 몬스터 출력 위치 Transform 배열

	public GameObject StoryFirstDisplay;	//인트로 출력 패널
	public UILabel StoryFirstDisplayLB;		//인트로 텍스트

	public GameObject [] UnLimitCharImg;

	public GameObject StoryMiddleDisplay;	//스테이지 시작 전 스토리 출력 패널
	public UILabel StoryMiddleDisplayLB;	//스테이지 시작 전 스토리 텍스트

	public GameObject StoryEndDisplay;		//아웃트로 출력 패널
	public UILabel StoryEndDisplayLB;		//아웃트로 텍스트

	public GameObject StageAURDisplayPanel;	//AUR 출력패널(돌연변이 스테이지)

	public GameObject StageStartDisplayPanel;//스테이지 시작 알림 출력 패널
	public GameObject StageAreaClearPanel;	//구간 클리어 알림 출력 패널
	public UILabel ArearClearLB;			//구간 클리어 알림 라벨

	public GameObject StageNoTouchPanel;	//입력방지 패널

	public GameObject StageResultPanel_Success;//스테이지 성공 출력 패널
	public GameObject StageResultBG;		//스테이지 성공 BG(AUR 전용)
	public GameObject StageResultBG2;		//스테이지 성공 BG(Normal)
	public UISprite ResultsImg_S;
	public UISprite ResultsImg_I;
	public UISprite ResultsImg_M;
	public UILabel ResultsLB;				//보상 출력 라벨 UI
	public GameObject StageResultPanel_Fail;//스테이지 실패 출력 패널
	public UILabel Success_StoryResultLB;	//스토리 텍스트
	public UILabel Fail_StroryResultLB;		//보상 텍스트

	public GameObject StageResultPanel2;	//스테이지 보상 출력 패널
	public GameObject[] StageRewardObj;		//스테이지 보상들 오브젝트 저장 GameObject 배열 
	public UISprite[] StageRewardImg_S;		//각 보상별 이미지 Sprite 배열 S등급
	public UISprite[] StageRewardImg_I;		//각 보상별 이미지 Sprite 배열 I등급
	public UISprite[] StageRewardImg_M;		//각 보상별 이미지 Sprite 배열 M등급
	public UILabel[] StageRewardCnt;		//각 보상별 보상 갯수 UILabel 배열

	public GameObject Reward_BG_S;		//보상 BG(추가FX용 시작)
	public GameObject Reward_BG_F;			//보상 BG(추가FX용 실패)
	public GameObject Reward_Special_S;		//비고 성공 이펙트
	public GameObject Reward_Special_F;		//비고 실패 이펙트
	public UI2DSprite Reward_PlayerImg_S;	//해당 번호 별 플레이어 성공
	public UI2DSprite Reward_PlayerImg_F;	//해당 번호 별 플레이어 실패

	public UILabel GameInfoLB;			//결과창 로드관련 완료시 전시
	public UILabel GoldTakeLB;				//결과창 획득 골드 라벨
	public UILabel ExpTakeLB;				//결과창 획득 경험치 라벨
	public UILabel PlayTimeLB;				//결과창 플레이 시간 라벨

	public UILabel Reward_PlayerLvLB;		//결과창 하단 뷰 - 플레이어 레벨
	public UILabel Reward_PlayerExpLB;		//결과창 하단 뷰 - 경험치(text)
	public UISprite Reward_PlayerExpFG;		//결과창 하단 뷰 - 경험치 게이지

	public GameObject RewardPetPanel;		//획득 펫 출력 패널
	
	public UILabel RewardPetLevelLB;		//펫 레벨
	public UILabel RewardPetNameLB;			//펫 이름
	
	public UISprite RewardPetImg;			//펫 이미지
	public GameObject PetEffectPosition;	//펫 이펙트 위치

	public GameObject DayResultPanel_Success;	//데일리 성공 출력 패널
	public GameObject DayResultBG;			//데일리 성공 패널 BG
	public UISprite DayResultsImg_S;		//보상 등급(S)
	public UISprite DayResultsImg_I;		//보상 등급(I)
	public UISprite DayResultsImg_M;		//보상 등급(M)
	public UILabel DayResultsLB;			//보상 정보 출력 라벨
	public GameObject DayResultPanel_Fail;	//데일리 실패 출력 패널

	public UILabel Success_DayResultLB;		//데일리 성공 정보 출력 라벨
	public UILabel Fail_DayResultLB;		//데일리 실패 정보 출력 라벨

	public GameObject UnLimitResultPanel;	//무한의 탑 결과창

	public Transform ResultUnLimitRankSV;	//스크롤 뷰 UI
	public GameObject ResultUnLimitRankGrid;//그리드 UI
	public GameObject ResultUnLimitRankUnit;//랭크정보 UI 정보가 저장될 GameObject

	/// <summary>
	/// The trailing columns give the original field name and type for each label and the data it
	/// was filled from.
	/// </summary>
	public UILabel BestScoreLB;				//최고 레벨										m_lblBestScore(int)			M_BestScore
	public UILabel PresentScoreLB;			//현재 레벨										m_lblPresentScore(string)	F_PlayDataPlace - 0
	public UILabel PresentLevelLB;			//층수 표시(현재 무한의 탑 레벨)				m_lblPresentLevel(int)		M_market -> m_UnlimitedStageLevel
	public UILabel PlayerTimeLB;			//플레이어 기록 시간							m_lblPlayerTime				F_PlayTime
	public UILabel PlayerLevelLB;			//플레이어 레벨									m_lblPlayerLevel(int)		M_market -> char_level

	public UILabel UnLimitPlayerExpLB;		//결과창 하단 뷰 - 경험치(text)
	public UISprite UnLimitPlayerExpFG;		//결과창 하단 뷰 - 경험치 게이지

	public GameObject BattleResultPanel;	//배틀 결과창
	
	public GameObject BattleReward_BG_S;	//배틀 결과 성공 BG
	public GameObject BattleReward_BG_F;	//배틀 결과 실패 BG

	public UILabel BattleResultInfoLB;		//배틀 모드 결과 정보 출력 라벨

	public GameObject BattleReward_Pet_W;	//배틀 모드 승리 펫 패널
	public GameObject BattleReward_Pet_F;	//배틀 모드 패배 펫 패널

	public UILabel BattleRewardPetLevelLB;	//배틀 모드 펫 레벨
	public UILabel BattleRewardPetNameLB;	//배틀 모드 펫 이름
	public UISprite BattleRewardPetImg;		//배틀 모드 펫 이미지

	public UILabel BattleGoldTakeLB;		//배틀 모드 골드
	public UILabel BattleExpTakeLB;			//배틀 모드 경험치

	public UILabel BattlePlayTimeLB;		//배틀 모드 플레이 시간

	public UILabel BattlePlayerRankBeforeLB;//배틀 모드 이전 랭킹
	public UILabel BattlePlayerRankAfterLB;	//배틀 모드 현재 랭킹

	public UI2DSprite BattleReward_PlayerImg_S;//배틀 모드 승리 목록의 플레이어 이미지
	public UI2DSprite BattleReward_PlayerImg_F;//배틀 모드 패배 목록의 플레이어 이미지

	public GameObject EnemyArea;			//보스 몬스터 정보 출력 영역 Area
	public UILabel EnemyBossHPLB;			//보스 몬스터 HP 라벨
	public UISprite EnemyBossHPFG;			//보스 몬스터 HP게이지

	public GameObject GoldTimeArea;			//획득 골드 및 남은 시간 출력 영역
	public UILabel GoldLB;					//결과창 획득 골드 라벨
	public UILabel TimeLB;					//남은 시간 라벨

	public GameObject ComboDisplay;			//일반 모드 콤보 출력 영역 Area
	public GameObject[] ComboImg;			//콤보 에니메이션 이미지 GameObject 배열
	public UILabel ComboCntLB;				//콤보 카운트 라벨

	public GameObject BattleComboDisplay;	//배틀 모드 콤보 출력 영역 Area
	public GameObject[] BattleComboImg;		//배틀 모드 콤보 에니메이션 이미지 GameObject 배열
	public UILabel BattleComboCntLB;		//배틀 모드 콤보 카운트 라벨

	public GameObject LevelUpDisplayImg;	//레벨 출력 에니메이션 이미지 GameObject

	public GameObject StageRoad_01;			//스테이지 1구간 로드
	public GameObject StageRoad_02;			//스테이지 2구간 로드
	public GameObject StageRoad_03;			//스테이지 3구간 로드

	public GameObject StageStateSelectPanel;
	public GameObject[] PlayerWeaponSkills;	//스테이지 스킬(Type별)
	public GameObject[] Aitems;				//스테이지 아이템 GameObject배열
	
	public GameObject PlayerAutoArea;		//플레이어 오토 버튼 영역
	public GameObject NoSelectAutoImg;		//플레이어 오토 버튼 선택되지 않았음 이미지 전시
	
	public GameObject TimeScaleArea;		//타임스케일 버튼 영역
	public GameObject NoSelectScaleImg;		//타임스케일 버튼 선택되지 않았음 이미지 전시
	
	public GameObject UnLimitLevelArea;		//무한의 탑 레벨 수 출력 영역
	public UILabel UnLimitLevelLB;			//무한의 탑 레벨 수 출력 라벨
	public GameObject UnLimitLocationBG;	//무한의 탑 현재 위치 BG 게이지
	public UISprite UnLimitLocationFG;		//무한의 탑 현재 위치 FG 게이지

	public GameObject StoryImg;				//스테이지 시작,종료 이미지

	public GameObject[] UnLimit_Monster;	//무한의 탑 몬스터 오브젝트 배열 저장 GameObject 배열
	public GameObject[] UnLimit_Monster_Boss;//무한의 탑 보스 몬스터 오브젝트 배열 저장 GameObject 배열

	public GameObject UnLimit_Monster_Obj;	//무한의 탑 몬스터 전시 위치 저장 GameObject
	public GameObject UnLimit_Monster_Boss_Obj;//무한의 탑 보스 몬스터 전시 위치 저장 GameObject

	/// <summary>
	/// The player's combat stats are kept as obscured types, so their values in memory are encoded
	/// rather than plain. Reading or writing them goes through implicit conversions to and from
	/// int.
	/// </summary>
	[NonSerialized] public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt char_def;//플레이어 방어력
	/// <summary>
	/// Every attack kind has two paired fields: a timing value (_time) and a power value. Normal
	/// attacks and skills 1 to 4 follow this pattern, and the battle_ set below repeats it for the
	/// opponent in duel mode.
	/// </summary>
	[NonSerialized] public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt char_att_n_time;//플레이어 일반 공격 시간
	[NonSerialized] public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt char_att_n;//플레이어 일반 공격력

	[NonSerialized] public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt char_att_s1_time;//플레이어 스킬 1 공격 시간
	[NonSerialized] public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt char_att_s1;//플레이어 스킬 1 공격력
	[NonSerialized] public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt char_att_s2_time;//플레이어 스킬 2 공격 시간
	[NonSerialized] public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt char_att_s2;//플레이어 스킬 2 공격력
	[NonSerialized] public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt char_att_s3_time;//플레이어 스킬 3 공격 시간
	[NonSerialized] public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt char_att_s3;//플레이어 스킬 3 공격력
	[NonSerialized] public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt char_att_s4_time;//플레이어 스킬 4 공격 시간
	[NonSerialized] public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt char_att_s4;//플레이어 스킬 4 공격력
	/// <summary>
	/// These flags start false. Code should treat the player stats as unset until this one is set.
	/// </summary>
	[NonSerialized] public CodeStage.AntiCheat.ObscuredTypes.ObscuredBool _isPlayerInfoComplete = false;//플레이어 정보 FLAG

	[NonSerialized] public CodeStage.AntiCheat.ObscuredTypes.ObscuredBool _autoAttackON;//자동공격 체크

	[NonSerialized] public CodeStage.AntiCheat.ObscuredTypes.ObscuredBool _timeScale2xOn;//타임스케일 체크

	/// <summary>
	/// These mirror the player stats above for the duel opponent. Keep both sets in step when
	/// adding a stat.
	/// </summary>
	[NonSerialized] public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt battle_char_def;//배틀 플레이어 방어력
	[NonSerialized] public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt battle_char_att_n_time;//배틀 플레이어 일반 공격 시간
	[NonSerialized] public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt battle_char_att_n;//배틀 플레이어 일반 공격력
	[NonSerialized] public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt battle_char_att_s1_time;//배틀 플레이어 스킬 1 공격 시간
	[NonSerialized] public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt battle_char_att_s1;//배틀 플레이어 스킬 1 공격력
	[NonSerialized] public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt battle_char_att_s2_time;//배틀 플레이어 스킬 2 공격 시간
	[NonSerialized] public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt battle_char_att_s2;//배틀 플레이어 스킬 2 공격력
	[NonSerialized] public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt battle_char_att_s3_time;//배틀 플레이어 스킬 3 공격 시간
	[NonSerialized] public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt battle_char_att_s3;//배틀 플레이어 스킬 3 공격력
	[NonSerialized] public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt battle_char_att_s4_time;//배틀 플레이어 스킬 4 공격 시간
	[NonSerialized] public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt battle_char_att_s4;//배틀 플레이어 스킬 4 공격력

	/// <summary>
	/// The story combo count and the duel combo count are separate. Each has its own timer
	/// (comboTimer and battleComboTimer) and its own display objects.
	/// </summary>
	[NonSerialized] public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt comboCount = 0;//콤보 카운트
	[NonSerialized] public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt battleComboCount = 0;//배틀 모드 콤보 카운트
	//몬스터 배열 영역
	[NonSerialized] public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt enemyObjIndex = 0;

	[NonSerialized] public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt isFirstStory = 0;
	
	//(DB접속 튕김방지)
	private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _dbConnectCnt = 0;
	
	//(플레이어 부활 체크)
	public CodeStage.AntiCheat.ObscuredTypes.ObscuredBool _isPlayerDead = false;
	
	/// <summary>
	/// This starts as true, so the stage counts as paused until something clears it. Setting the
	/// default to false would let timers run before the stage begins.
	/// </summary>
	protected CodeStage.AntiCheat.ObscuredTypes.ObscuredBool _isPause = true;//스테이지 일시정지
	private CodeStage.AntiCheat.ObscuredTypes.ObscuredBool _go = false;//스테이지 시작 체크
	private CodeStage.AntiCheat.ObscuredTypes.ObscuredBool _checkNotice = false;//무한의 탑, 보너스 스테이지 튜토리얼 체크
	
	//플레이어 타겟 팅김 방지
	public CodeStage.AntiCheat.ObscuredTypes.ObscuredBool _isAutoSkill = false;
	
	//플레이어 플레이 시간
	private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _playTimeHor = 0;
	/// <summary>
	/// Play time is held as separate hour, minute and second counters. _playTimeTemp holds the
	/// running seconds until they are split into these.
	/// </summary>
	private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _playTimeMin = 0;
	private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _playTimeSec = 0;
	private CodeStage.AntiCheat.ObscuredTypes.ObscuredBool _isPlayEnd = false;
	
	//플레이어 획득 골드 및 획득 옵션 저장
	protected CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _stageRewardCnt3 = 0;
	protected CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _stageRewardCnt4 = 0;
	
	protected CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _userTakeExp = 0;//유저 획득 경험치
	
	//무한의 탑 전용 저장
	//층 저장
	private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _unLimitLevelNum = 0;//무한의 탑 현재 레벨
	private CodeStage.AntiCheat.ObscuredTypes.ObscuredString _charImg;//플레이어 이미지

	//보스 사망 체크(일반 모드의 보스 몬스터가 사망했는지 확인)
	[NonSerialized] public static CodeStage.AntiCheat.ObscuredTypes.ObscuredBool _isBossDead = false;

	/// <summary>
	/// These statics hold gold, max HP and critical values across scenes. Unlike the instance
	/// fields, they keep the last stage's numbers until they are overwritten.
	/// </summary>
	[NonSerialized] public static CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _goldNum = 0;
	[NonSerialized] public static CodeStage.AntiCheat.ObscuredTypes.ObscuredInt initHpMax = 0;
	[NonSerialized] public static CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _psiBattleInitHpMax = 0;
	[NonSerialized] public static CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _psiCriticalValue = 0;
	[NonSerialized] public static CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _psiBattleCriticalValue = 0;

	//몬스터 부활(특정 시간 또는 교체)용 타이머
	private CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat _timeValue = 0.0f;

	//몬스터가 살아있는지 확인
	private CodeStage.AntiCheat.ObscuredTypes.ObscuredBool _monsterAlive = false;
	private CodeStage.AntiCheat.ObscuredTypes.ObscuredBool _isThisFirst = false;

	//플레이어 클래스 정보
	private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt char_level;
	private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt char_exp;
	private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt char_nextexp;
	private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt char_hp;
	/// <summary>
	/// The _inc values use decimal, not float, so repeated growth steps do not pick up binary
	/// rounding error.
	/// </summary>
	private CodeStage.AntiCheat.ObscuredTypes.ObscuredDecimal char_hp_inc;
	private CodeStage.AntiCheat.ObscuredTypes.ObscuredDecimal char_def_inc;
	private CodeStage.AntiCheat.ObscuredTypes.ObscuredDecimal char_att_inc;
	private CodeStage.AntiCheat.ObscuredTypes.ObscuredString char_name;

	//플레이어 플레이 시간 체크
	private CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat _playTimeTemp = 0;
	
	//플레이어 배틀기록 클래스 정보(배틀모드 결과 전용)
	private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt battle_char_level;
	private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt battle_char_exp;
	private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt battle_char_nextexp;
	private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt battle_char_hp;
	private CodeStage.AntiCheat.ObscuredTypes.ObscuredDecimal battle_char_hp_inc;
	private CodeStage.AntiCheat.ObscuredTypes.ObscuredDecimal battle_char_def_inc;
	private CodeStage.AntiCheat.ObscuredTypes.ObscuredDecimal battle_char_att_inc;
	private CodeStage.AntiCheat.ObscuredTypes.ObscuredString battle_char_name;

	//스토리
	[NonSerialized] public CodeStage.AntiCheat.ObscuredTypes.ObscuredBool _isBattlePlayerInfoComplete = false;//플레이어 배틀모드 정보 FLAG
	private CodeStage.AntiCheat.ObscuredTypes.ObscuredString _StoryTitle;//스토리 정보

	//플레이어 경험치 체크용(레벨업 체크)
	protected CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _oldCharLevel = 0;

	//펫관련 정보
	[NonSerialized] public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt pet_func_id;
	[NonSerialized] public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt pet_func_id2;
	[NonSerialized] public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt pet_func_id3;
	[NonSerialized] public CodeStage.AntiCheat.ObscuredTypes.ObscuredString pet_func_value;
	[NonSerialized] public CodeStage.AntiCheat.ObscuredTypes.ObscuredString pet_func_value2;
	[NonSerialized] public CodeStage.AntiCheat.ObscuredTypes.ObscuredString pet_func_value3;
	[NonSerialized] public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt battle_pet_func_id;
	[NonSerialized] public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt battle_pet_func_id2;
	[NonSerialized] public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt battle_pet_func_id3;
	[NonSerialized] public CodeStage.AntiCheat.ObscuredTypes.ObscuredString battle_pet_func_value;
	[NonSerialized] public CodeStage.AntiCheat.ObscuredTypes.ObscuredString battle_pet_func_value2;
	[NonSerialized] public CodeStage.AntiCheat.ObscuredTypes.ObscuredString battle_pet_func_value3;

	//펫 오브젝트 관리용
	GameObject PetTemp;
	/// <summary>
	/// Pet objects are held together with a stored Y position. The player pet and the duel pet each
	/// keep their own pair.
	/// </summary>
	CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat _petPosY;
	GameObject BattlePetTemp;
	CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat _battlePetPosY;

	CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _battlePlayNo;//배틀 플레이 번호 순서(Life 관련)
	CodeStage.AntiCheat.ObscuredTypes.ObscuredString _rewardPetLevel;//PetMaker에서 펫 레벨 체크 저장 및 (펫 초기 등급 전시 부분)

	//스테이지 배경
	public GameObject Stage_01_Map_New;
	public GameObject Stage_02_Map_New;
	public GameObject Stage_03_Map_New;

	//무한의 탑
	public GameObject[] UnLimit_Map;

	//무기 위치 영역
	public Transform WeaponLocation;

	//스테이지 튜토리얼 - 스테이지 몬스터 제한 루트 체크
	[NonSerialized] public static CodeStage.AntiCheat.ObscuredTypes.ObscuredBool stageGateTrigger1 = false;//스테이지 제한 트리거 영역 초기화
	[NonSerialized] public static CodeStage.AntiCheat.ObscuredTypes.ObscuredBool stageGateTrigger2 = false;//스테이지 제한 트리거 영역 초기화

	//플레이어 오브젝트
	private GameObject playerTemp;
	private NewPlayerController PlayerCtrl;
	//스테이지 1-2 Gate
	private GameObject Gate1Temp;
	//스테이지 1-3 Gate
	private GameObject Gate2Temp;

	//배틀 플레이어 오브젝트
	private GameObject BattlePlayerTemp;
	private NewPlayerBattleController BattlePlayerCtrl;

	private NewStageTalkData StageTalkData;

	//보스 소환 및 관리
	private NewEnemyMain newEnemyMain;
	private NewEnemyController newEnemyController;

	//획득 아이템 생성 및 관리
	protected EffectManager_old _effManager;

	//보스 몬스터 생성 관련..
	private GameObject makeEnemy;

	//무한의 탑 전용 몬스터 배열 저장
	private CodeStage.AntiCheat.ObscuredTypes.ObscuredBool _isMonsterBossPool = false;

	//GameDataEditor 코드
	private static Dictionary<string, int> ta;
	private static Dictionary<string, int> tb;
	private static Dictionary<string, int> tc;
	private static Dictionary<string, int> td;
	private static Dictionary<string, int> te;
	private static Dictionary<string, int> tf;
	private static Dictionary<string, int> tg;
	private static Dictionary<string, int> th;
	private static Dictionary<string, int> ti;
	private static Dictionary<string, int> tj;
	private static Dictionary<string, int> tk;
	private static Dictionary<string, int> tm;
	private static Dictionary<string, int> tn;
	private static Dictionary<string, int> tp;
	private static Dictionary<string, int> tq;
	private static Dictionary<string, int> ts;
	private static Dictionary<string, int> tt;

	private CodeStage.AntiCheat.ObscuredTypes.ObscuredString _dayName;
	private CodeStage.AntiCheat.ObscuredTypes.ObscuredString _diffName;

	//플레이 시간 체크용
	private CodeStage.AntiCheat.ObscuredTypes.ObscuredString _startTime;
	private CodeStage.AntiCheat.ObscuredTypes.ObscuredString _endTime;
	private CodeStage.AntiCheat.ObscuredTypes.ObscuredString _playTime;

	//스테이지 전투 타이머
	private CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat comboTimer = 0f;
	//배틀 모드 타이머
	private CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat battleComboTimer = 0f;

	private CodeStage.AntiCheat.ObscuredTypes.ObscuredString PlayerName;
	private CodeStage.AntiCheat.ObscuredTypes.ObscuredString BattlePlayerName;

	//카메라 시스템(임시 카메라 ON)
	Camera MainCamera;

	/// <summary>
	/// Unity calls this when the app is sent to or returned from the background on mobile. Going to
	/// the background stops the stage clock through TimeManager(false), and coming back restarts it
	/// with TimeManager(true), so time spent outside the app is not counted as play time.
	/// </summary>
	void OnApplicationPause(bool pauseStatus) {
		if(pauseStatus) {
			TimeManager (false);
		}else {
			TimeManager (true);
		}
	}

	/// <summary>
	/// Focus changes can arrive together with a pause change or without one, depending on the
	/// platform. Both handlers pass the same value for the same state, so getting both is harmless.
	/// Losing focus always stops the clock and regaining it always restarts it.
	/// </summary>
	void OnApplicationFocus(bool focusStatus) {
		if(focusStatus) {
			TimeManager (true);
		}else {
			TimeManager (false);
		}
	}
}
