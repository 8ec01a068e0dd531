public class JudgeMypageDto
{
}
