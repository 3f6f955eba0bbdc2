using UnityEngine;

/// <summary>
/// Touch joystick that appears where the press lands; AnywhereJoystick and Move are meant to be
/// called each frame.
/// </summary>
public class HoppingJoypad : MonoBehaviour
{
	//! Joystick의 이동범위
	private const float JOY_MOVE_VALUE_MAX_X = 100.0f;
	private const float JOY_MOVE_VALUE_MAX_Y = 100.0f;
	private const float JOY_MOVE_VALUE_MIN_X = -100.0f;
	private const float JOY_MOVE_VALUE_MIN_Y = -100.0f;

	//! 이동 값을 담는 벡터
	private Vector3 joy_move_value = Vector3.zero;

	//! 클릭 위치 벡터
	public Vector3 joy_click_pos = Vector3.zero;

	public GameObject joystick;
    public GameObject joystick_back;

    public bool touched
    {
        get;
        private set;
    }
    public Vector2 value
    {
        get;
        private set;
    }

    // Use this for initialization
    void Start ()
    {
        joystick.SetActive(false);
        joystick_back.SetActive(false);

        value = Vector2.zero;
        touched = false;
    }

    public void AnywhereJoystick()
    {
        // A second button-down while already touched is ignored, so the origin stays where the
        // first press landed.
        if (Input.GetMouseButtonDown(0))
        {
            if (!touched)
            {
                joystick.SetActive(true);
                joystick_back.SetActive(true);

                //조이스틱 최초 위치는 마우스를 클릭한 지점
                joy_click_pos = Input.mousePosition;
                // Both knob and back start on the click point, making the initial offset zero.
                joystick.transform.position = joy_click_pos;
                joystick_back.transform.position = joy_click_pos;

                touched = true;

            }
        }
        else if (Input.GetMouseButtonUp(0))
        {
            // Release clears every field so the next press starts fresh.
            joystick.SetActive(false);
            joystick_back.SetActive(false);
            
            touched = false;

            //초기화
            joy_click_pos = Vector3.zero;
            joy_move_value = Vector3.zero;

            value = Vector2.zero;
        }
    }

    public void Move()
    {
        // With no press in progress the last value is left as is, which is zero after a release or
        // Hide.
        if (!touched)
        {
            return;
        }

        //조이스틱 을 현재 마우스 위치로 옮김
        joystick.transform.position = Input.mousePosition;

        //joy_move_value 설정
        joy_move_value.x = joystick.transform.position.x - joy_click_pos.x;
        joy_move_value.y = joystick.transform.position.y - joy_click_pos.y;

        //joystick 이동 백업
        Vector3 tempPos = joystick.transform.position;

        //원을 구하기위해 원의 반지름, float형
        float radious = 100.0f;
        //현재 원 중심에서 마우스까지의 거리
        float distance = Vector3.Distance(joystick.transform.position, joy_click_pos);

        float rad;
        //방금 구한 원을 이동 범위로 제한

        //distance가 반지름 보다 크면 계산
        if (distance > radious)
        {
            //y, x값을 통해 각도 구함, 라디안 값이 나옴
            rad = Mathf.Atan2(joy_move_value.y, joy_move_value.x);

            //거리를 원의 반지름으로 제한
            distance = radious;

            //거리가 제한된 좌표를 x, y에 각각 넣어줌
            //sin(라디안) = y /distance, x = cos(라디안) * distance

            tempPos.x = distance * Mathf.Cos(rad) + joy_click_pos.x;
            // Past the 100 radius the knob is pulled back onto the circle along the same angle,
            // e.g. a drag of (150, 0) places it at (100, 0).
            tempPos.y = distance * Mathf.Sin(rad) + joy_click_pos.y;
        }

        //조이스틱 조이스틱 이동 범위후 값을 넣어줌
        joystick.transform.position = tempPos;


        //value에 joystick이 이동한 값을 넣어줌
        if (joy_move_value.x > JOY_MOVE_VALUE_MAX_X)
        {
            // The reported offset is clamped per axis to a square, not the circle, so a drag of
            // (80, 80) gives value (0.8, 0.8) while the knob sits near (70.7, 70.7).
            joy_move_value.x = JOY_MOVE_VALUE_MAX_X;
        }
        if (joy_move_value.x < JOY_MOVE_VALUE_MIN_X)
        {
            joy_move_value.x = JOY_MOVE_VALUE_MIN_X;
        }

        if (joy_move_value.y > JOY_MOVE_VALUE_MAX_Y)
        {
            joy_move_value.y = JOY_MOVE_VALUE_MAX_Y;
        }
        if (joy_move_value.y < JOY_MOVE_VALUE_MIN_Y)
        {
            joy_move_value.y = JOY_MOVE_VALUE_MIN_Y;
        }

        // Each axis ends in -1..1; diagonals can exceed length 1.
        value = new Vector2(joy_move_value.x / JOY_MOVE_VALUE_MAX_X, joy_move_value.y / JOY_MOVE_VALUE_MAX_Y);
    }

    /// <summary>
    /// Same reset as a release, usable without any input event.
    /// </summary>
    public void Hide()
    {
        joy_click_pos = Vector3.zero;
        touched = false;
        joy_move_value = Vector3.zero;
        value = Vector2.zero;

        joystick.SetActive(false);
        joystick_back.SetActive(false);
        
    }
}
