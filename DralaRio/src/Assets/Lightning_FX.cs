/*
 * Drives a lightning shader with up to four layered samples, writing each sample's vertical offset
 * and strength to the renderer's material and scrolling a glow texture. Every Frequency seconds,
 * Update picks new random offsets, new target alphas when fading, and optionally a new sample
 * count. Every frame it eases each active sample's alpha toward its target and fades the inactive
 * ones toward zero. The samples field chooses which switch branch runs and therefore which
 * material properties are written.
 */
using UnityEngine;
using DralaRio;

public class Lightning_FX : MonoBehaviour
{	
	/// <summary>
	/// Values 0 to 4 select a case in Update. Any other value writes no sample properties that
	/// frame and is clamped into range at the end of Update.
	/// </summary>
	public int samples = 4;
	public bool randomizeSampleCount;
	public float Frequency = 0.067f;
	public bool fade = true;
	
	float x;
	
	float sample1_offsetY;
	float sample2_offsetY;
	float sample3_offsetY;
	float sample4_offsetY;
			
	float sample1_alpha;
	float sample2_alpha;
	float sample3_alpha;
	float sample4_alpha;
	
	float sample1_alphaTo;
	float sample2_alphaTo;
	float sample3_alphaTo;
	float sample4_alphaTo;
	
	/// <summary>
	/// Absolute Time.time at which the next random refresh happens.
	/// </summary>
	float nextTime;
		
	private void Start()
	{
		// The first refresh comes one Frequency after Start, not on the first frame.
		nextTime = Time.time + Frequency;
		
		// Without fading, every alpha is fixed at full strength and the alphaTo targets stay at
		// zero.
		if( !fade )
		{
			sample1_alpha = 1.0f;
			sample2_alpha = 1.0f;
			sample3_alpha = 1.0f;
			sample4_alpha = 1.0f;
		}
	}
	
	private void Update()
	{	
	   	if( Time.time >= nextTime )
	   	{
			// Random.Range with int arguments excludes the upper bound, so each offset is one of
			// 1/8 through 7/8 (0.125 to 0.875). Zero and one never occur.
			sample1_offsetY = (1.0f / 8.0f) * Random.Range( 1, 8 );
			sample2_offsetY = (1.0f / 8.0f) * Random.Range( 1, 8 );
			sample3_offsetY = (1.0f / 8.0f) * Random.Range( 1, 8 );
			sample4_offsetY = (1.0f / 8.0f) * Random.Range( 1, 8 );
			
			if( fade )
			{	
				// A sample whose alpha has reached its previous target restarts from a low random
				// value between 0 and 0.25, which gives the flicker; a sample still mid-fade keeps
				// its alpha. On the first refresh both values are 0, so every alpha restarts.
				if( sample1_alpha == sample1_alphaTo )
					sample1_alpha = Random.Range( 0.0f, 0.25f );
				
				if( sample2_alpha == sample2_alphaTo )
					sample2_alpha = Random.Range( 0.0f, 0.25f );
				
				if( sample3_alpha == sample3_alphaTo )
					sample3_alpha = Random.Range( 0.0f, 0.25f );
				
				if( sample4_alpha == sample4_alphaTo )
					sample4_alpha = Random.Range( 0.0f, 0.25f );
				
				sample1_alphaTo = Random.Range( 0.5f,1 );
				sample2_alphaTo = Random.Range( 0.5f,1 );
				sample3_alphaTo = Random.Range( 0.5f,1 );
				sample4_alphaTo = Random.Range( 0.5f,1 );
			}
			
			nextTime = Time.time + Frequency;
			
			// The int overload excludes 5, so the random count is 1 to 4 and never switches off
			// every sample.
			if( randomizeSampleCount )
				samples = Random.Range( 1, 5 );
	   	}
		switch( samples )
		{
		// With zero samples, all strengths are written as 0 and Update returns early, skipping the
		// clamp and the glow scroll for that frame.
		case 0:
				
			gameObject.transform.renderer.material.SetFloat ( "sample1_strength", 0 );
			gameObject.transform.renderer.material.SetFloat ( "sample2_strength", 0 );
			gameObject.transform.renderer.material.SetFloat ( "sample3_strength", 0 );
			gameObject.transform.renderer.material.SetFloat ( "sample4_strength", 0 );
				
			return;
				
		// Only active samples get new offsets; inactive samples keep their last offset while
		// fading out. When fading, MoveTowards at 2 per second takes an alpha from 0.25 to a
		// target of 0.75 in 0.25 s.
		case 1:
			
			gameObject.transform.renderer.material.SetFloat ( "sample1_offsetY", sample1_offsetY );
				
			if( fade )
			{
				sample1_alpha = Mathf.MoveTowards( sample1_alpha, sample1_alphaTo, 2.0f * Time.deltaTime );
				sample2_alpha = Mathf.MoveTowards( sample2_alpha, 0, 2.0f * Time.deltaTime );
				sample3_alpha = Mathf.MoveTowards( sample3_alpha, 0, 2.0f * Time.deltaTime );
				sample4_alpha = Mathf.MoveTowards( sample4_alpha, 0, 2.0f * Time.deltaTime );
			}
			else
			{	
				// Without fade, inactive samples drop to zero at once while active ones keep the
				// 1.0 set in Start.
				sample2_alpha = 0.0f;
				sample3_alpha = 0.0f;
				sample4_alpha = 0.0f;
			}
				
			gameObject.transform.renderer.material.SetFloat ( "sample1_strength", sample1_alpha);
			gameObject.transform.renderer.material.SetFloat ( "sample2_strength", sample2_alpha);
			gameObject.transform.renderer.material.SetFloat ( "sample3_strength", sample3_alpha);
			gameObject.transform.renderer.material.SetFloat ( "sample4_strength", sample4_alpha);
					
			break;
				
		case 2:
			
			gameObject.transform.renderer.material.SetFloat ( "sample1_offsetY", sample1_offsetY );
			gameObject.transform.renderer.material.SetFloat ( "sample2_offsetY", sample2_offsetY );
			
			if( fade )
			{
				sample1_alpha = Mathf.MoveTowards( sample1_alpha, sample1_alphaTo, 2.0f * Time.deltaTime );
				sample2_alpha = Mathf.MoveTowards( sample2_alpha, sample2_alphaTo, 2.0f * Time.deltaTime );
				sample3_alpha = Mathf.MoveTowards( sample3_alpha, 0, 2.0f * Time.deltaTime );
				sample4_alpha = Mathf.MoveTowards( sample4_alpha, 0, 2.0f * Time.deltaTime );
			}
			else
			{	
				sample3_alpha = 0.0f;
				sample4_alpha = 0.0f;
			}
				
			gameObject.transform.renderer.material.SetFloat ( "sample1_strength", sample1_alpha);
			gameObject.transform.renderer.material.SetFloat ( "sample2_strength", sample2_alpha);
			gameObject.transform.renderer.material.SetFloat ( "sample3_strength", sample3_alpha);
			gameObject.transform.renderer.material.SetFloat ( "sample4_strength", sample4_alpha);
				
			break;
				
		case 3:
			
			gameObject.transform.renderer.material.SetFloat ( "sample1_offsetY", sample1_offsetY );
			gameObject.transform.renderer.material.SetFloat ( "sample2_offsetY", sample2_offsetY );
			gameObject.transform.renderer.material.SetFloat ( "sample3_offsetY", sample3_offsetY );
			
			if( fade )
			{
				sample1_alpha = Mathf.MoveTowards( sample1_alpha, sample1_alphaTo, 2.0f * Time.deltaTime );
				sample2_alpha = Mathf.MoveTowards( sample2_alpha, sample2_alphaTo, 2.0f * Time.deltaTime );
				sample3_alpha = Mathf.MoveTowards( sample3_alpha, sample3_alphaTo, 2.0f * Time.deltaTime );
				sample4_alpha = Mathf.MoveTowards( sample4_alpha, 0, 2.0f * Time.deltaTime );
			}
			else
			{
				sample4_alpha = 0.0f;
			}
				
			gameObject.transform.renderer.material.SetFloat ( "sample1_strength", sample1_alpha);
			gameObject.transform.renderer.material.SetFloat ( "sample2_strength", sample2_alpha);
			gameObject.transform.renderer.material.SetFloat ( "sample3_strength", sample3_alpha);
			gameObject.transform.renderer.material.SetFloat ( "sample4_strength", sample4_alpha);
				
			break;
				
		case 4:
				
			gameObject.transform.renderer.material.SetFloat ( "sample1_offsetY", sample1_offsetY );
			gameObject.transform.renderer.material.SetFloat ( "sample2_offsetY", sample2_offsetY );
			gameObject.transform.renderer.material.SetFloat ( "sample3_offsetY", sample3_offsetY );
			gameObject.transform.renderer.material.SetFloat ( "sample4_offsetY", sample4_offsetY );
			
			
			if( fade )
			{
				sample1_alpha = Mathf.MoveTowards( sample1_alpha, sample1_alphaTo, 2.0f * Time.deltaTime );
				sample2_alpha = Mathf.MoveTowards( sample2_alpha, sample2_alphaTo, 2.0f * Time.deltaTime );
				sample3_alpha = Mathf.MoveTowards( sample3_alpha, sample3_alphaTo, 2.0f * Time.deltaTime );
				sample4_alpha = Mathf.MoveTowards( sample4_alpha, sample4_alphaTo, 2.0f * Time.deltaTime );
			}
		
			gameObject.transform.renderer.material.SetFloat ( "sample1_strength", sample1_alpha);
			gameObject.transform.renderer.material.SetFloat ( "sample2_strength", sample2_alpha);
			gameObject.transform.renderer.material.SetFloat ( "sample3_strength", sample3_alpha);
			gameObject.transform.renderer.material.SetFloat ( "sample4_strength", sample4_alpha);
				
			break;
			
		}
		
		// Clamping after the switch means an out-of-range value set in the inspector affects only
		// the frame in which it is read.
		samples = Mathf.Clamp( samples, 0, 4 );
		
		// The glow texture scrolls 0.5 UV units per second along x, with x accumulating across
		// frames.
		x += 0.5f * Time.deltaTime;
	   		
	   	gameObject.transform.renderer.material.SetTextureOffset ( "_GlowTex", new Vector2( x , 0) );	
	}
}
