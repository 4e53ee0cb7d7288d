/*
 * The on-screen stick on the right, which turns and shoots. It works as the left stick does; its
 * own type lets the scripts that read both sticks tell them apart.
 */
public class RightJoystick : LeftJoystick {
}
