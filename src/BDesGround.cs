/// <summary>
/// A shot at the ground: it ends where it lands and leaves what it hits.
/// </summary>
public class BDesGround : BDes {
}
