namespace bWNaK4O5ygXn5A33aNeF
{
    internal class G7LWs2O5X9oHXKdCWL04
    {
    }
}
