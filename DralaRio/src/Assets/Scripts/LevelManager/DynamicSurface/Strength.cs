/*
 * Builds one weight per index of a row, shaped by Type, for DynamicSurface to scale phase offsets.
 * The typed constructor fills the array once, and STRENGTH exposes it. The parameterless
 * constructor leaves the array null.
 */
using UnityEngine;

public class Strength {

    public enum Type
    {
        Constant,
        Linear,
        Middle,
        Edge,
        Edge2
    };
    public Type type;

    private float[] _strength;

    public int number{ get; set; }
    public float[] STRENGTH { get { return _strength; } set { _strength = value; } }

    public Strength()
    {
    }

    public Strength(int length)
    {
        _strength = new float[length];

        float temp = 1f / length;
		for (int i = 0; i < length; i++)
		{
			// With length 4 the weights are 0.25, 0.5, 0.75 and 1.
			_strength[i] = (i+1) * temp;
		}
    }

    public Strength(int length, Type type)
	{
        float temp = 0;
        // t holds the half-length ramp used by Middle and Edge.
        float[] t = new float[length/2];
        int _length = 0;
        this.type = type;
				
		_strength = new float[length];

        switch (type)
		{
			case Type.Constant:

				for (int i = 0; i < length; i++)
				{
					_strength[i] = 1;
				}
				break;

			case Type.Linear:

				temp = 1f/length;

				for (int i = 0; i < length; i++)
				{
					// With length 10 this gives 0.1, 0.1, 0.2 … 0.9, because the clamp raises
					// index 0.
					_strength[i] = Mathf.Clamp(i*temp, 0.1f, 1);
					Debug.Log("Strength: "+i+ " value: "+_strength[i]);
				}
				break;

			case Type.Middle:

				temp = 1f / (length/2);

                for (int j = 0; j < length/2; j++) {
                    t[j] = j * temp;
                }

                // With length 10, indices 0 to 5 rise 0 to 1.0 and indices 9 to 6 get 0, 0.2, 0.4
                // and 0.6.
                for (int i = 0; i <= length/2; i++)
				{
					_strength[i] = i*temp;
				}
                for (int i = length-1; i > length/2; i--)
                {
                    _strength[i] = t[_length];
                    _length++;
                }

				break;

			case Type.Edge:

                temp = 1f / (length / 2);

				for (int i = 0; i < length/2; i++)
				{
                    t[i] = Mathf.Clamp(i * temp, 0.1f, 1);
				}

                _length = length / 2;
				// With length 10 the result is 0.8, 0.6, 0.4, 0.2, 0.1, 0, 0.2, 0.4, 0.6, 0.8.
				// Index length/2 is never written and stays 0.
				for (int i = 0; i < length/2; i++)
				{
                    _length--;
                    _strength[i] = t[_length];
				}

                _length = length / 2;
                for (int i = length-1; i > length/2; i--)
                {
                    _length--;
                    _strength[i] = t[_length];
                }
                
                foreach (float i in _strength)
                {
                    Debug.Log(i);
                }
				break;

			case Type.Edge2:

				temp = 1f/length;

				for (int i = length-1; i >= 0; i--)
				{
					// With length 4 the weights are 1, 0.75, 0.5 and 0.25.
					_strength[i] = 1- (i*temp);
				}
				break;
			}
	}
}
