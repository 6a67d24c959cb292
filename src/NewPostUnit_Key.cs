// 열쇠 우편 (받기 버튼은 자식의 NewPostRewardBtn) : 보물상자 우편과 같음
public class NewPostUnit_Key : NewPostUnit_Chest {
}
