// 결투장 랭킹 한 줄 (점수 : 결투 점수) : 도전모험 랭킹 한 줄과 같음
public class NewBattleRankUnit : NewUnLimitRankUnit {
}
