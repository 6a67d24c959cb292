// 데이터 관리 (GMNewHome 에 필드로만 선언되어 있음)
public class NewDataManager {
}
