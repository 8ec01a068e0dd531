public class CSVReader
{
}
